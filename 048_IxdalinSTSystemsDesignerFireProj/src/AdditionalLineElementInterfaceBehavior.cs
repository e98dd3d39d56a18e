/*
 * Keeps a companion "additional line element" in step with each main fire element whose additional
 * element setting chooses a separate line. The constructor finds the products that carry this
 * behavior's down interface and subscribes to their tree connections and to changes of the
 * additional element setting and of "Count". Connection changes turn the setting on or off
 * depending on how many such products sit under the remote node. Setting changes create, connect
 * or remove companions through ConnectAdditionalElement, which places each companion on the
 * neighbouring line found by FindNextLine. OverridePowerConsumption folds a companion's or
 * accessory head's current into the main element's current override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  class AdditionalLineElementInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeChangeConnectionObserver, IRuntimeChangePropertyObserver
  {
    /// <summary>
    /// Holds "AdditionalLineElement", the class name with its suffix removed; interfaces whose
    /// model behavior equals this string belong to this behavior.
    /// </summary>
    private readonly string _modelBehaviorName;
    private readonly IModelHelper _modelHelper;
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly ITaxonomyPropertyService _taxonomyService;
    private readonly IRuntimeChangeController _runtimeChangeController;
    private readonly PowerSchemeDataService _powerSchemeDataService;
    private readonly AdditionalElementHelper _additionalElementHelper;
    /// <summary>
    /// Attribute id resolved once in the constructor; a product's value for it names the product
    /// created as a companion.
    /// </summary>
    private int _additionalElementAttributeId;
    /// <summary>
    /// Products with at least one down interface run by this behavior; every handler ignores nodes
    /// of other products.
    /// </summary>
    private readonly HashSet<ProductInfo> _trackedProducts;

    public AdditionalLineElementInterfaceBehavior(IModelHelper modelHelper, IRuntimeHelper runtimeHelper,
        IRuntimeChangeController runtimeChangeController, ITaxonomyPropertyService taxonomyService,
        IModelErrorRegister modelErrorRegister, PowerSchemeDataService powerSchemeDataService, AdditionalElementHelper additionalElementHelper)
    {
      this._modelHelper = modelHelper;
      this._runtimeHelper = runtimeHelper;
      this._modelErrorRegister = modelErrorRegister;
      this._taxonomyService = taxonomyService;
      this._runtimeChangeController = runtimeChangeController;
      this._powerSchemeDataService = powerSchemeDataService;
      this._additionalElementHelper = additionalElementHelper;
      this._modelBehaviorName = "AdditionalLineElementInterfaceBehavior".Replace("InterfaceBehavior", string.Empty);
      this._additionalElementAttributeId = this._modelHelper.GetAttributeId(FireModelDefinitions.AdditionalElementAttribute);
      this._trackedProducts = new HashSet<ProductInfo>(this._modelHelper.AllProducts.Where<ProductInfo>((Func<ProductInfo, bool>) (p => p.DownInterfaces.Any<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Model.Behavior == this._modelBehaviorName)))));
      // Subscribes once per distinct first tree down interface of the tracked products, so a
      // shared tree interface does not deliver duplicate notifications.
      this._trackedProducts.Select<ProductInfo, InterfaceInfo>((Func<ProductInfo, InterfaceInfo>) (p => p.DownInterfaces.FirstOrDefault<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.IsTree)))).Distinct<InterfaceInfo>().ForEach<InterfaceInfo>((Action<InterfaceInfo>) (i => runtimeChangeController.SubscribeConnectionChanged(i.Model.Id, (IRuntimeChangeConnectionObserver) this)));
      runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.AdditionalElement, (IRuntimeChangePropertyObserver) this);
      runtimeChangeController.SubscribePropertyChanged("Count", (IRuntimeChangePropertyObserver) this);
    }

    public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      // Without this check, connection changes from any product sharing the tree interface would
      // be processed.
      if (!this._trackedProducts.Contains(change.Node.ProductInfo))
        return;
      InterfaceInfo backwardInterface = change.Node.ProductInfo.DownInterfaces.FirstOrDefault<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Model.Behavior == this._modelBehaviorName));
      InterfaceInfo modelInterface = this._modelHelper.GetBackwardInterface(backwardInterface);
      if (modelInterface == null)
        return;
      // Counts how many nodes of this product hang from the remote node on the changed interface.
      // Once the count reaches the backward interface's multiplicity, the setting is offered;
      // below it, the setting is disabled and any companion is dropped.
      if (change.RemoteNode.Connections[change.Interface.Model.Id].Nodes.Where<Node>((Func<Node, bool>) (n => n.ProductInfo == change.Node.ProductInfo)).Count<Node>() >= modelInterface.Multiplicity)
      {
        change.RemoteNode.PropertyBag.EnableProperty(FireModelDefinitions.AdditionalElement, true);
        Node parentOrTemp = this._modelHelper.GetParentOrTemp(change.RemoteNode);
        // StretchSelectionDown is true unless the last sister line of the remote node's parent is
        // that parent itself.
        Node node = this._additionalElementHelper.GetSisterLines(parentOrTemp).LastOrDefault<Node>();
        change.RemoteNode.PropertyBag.SetProperty(FireModelDefinitions.StretchSelectionDown, node != parentOrTemp);
        // Adds the connected node's current to the remote node's override so the main element's
        // total includes it.
        this.OverridePowerConsumption(change.RemoteNode, change.Node, true);
      }
      else
      {
        change.RemoteNode.PropertyBag.EnableProperty(FireModelDefinitions.AdditionalElement, false);
        // The first node attached on the backward interface is the companion to remove when the
        // threshold is no longer met.
        Node node = change.Node.Connections[backwardInterface.Model.Id].Nodes.FirstOrDefault<Node>();
        if (node != null)
        {
          this._runtimeHelper.Remove(node, context);
          this.OverridePowerConsumption(change.RemoteNode, change.Node, false);
        }
      }
      // Runs on both branches so a stale warning is cleared whenever the setting is disabled.
      this.CheckWarning(change.RemoteNode);
    }

    /// <summary>
    /// Always returns true. While the scoped parent has fewer children of this product than the
    /// multiplicity, it returns before connecting anything.
    /// </summary>
    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
      InterfaceInfo modelInterface = this._modelHelper.GetBackwardInterface(interfaceInfo);
      Node scopedParentOrSelf = this._modelHelper.GetScopedParentOrSelf(node);
      if (scopedParentOrSelf != node && this._modelHelper.GetChildren(scopedParentOrSelf).Where<Node>((Func<Node, bool>) (c => c.ProductInfo == node.ProductInfo)).Count<Node>() < modelInterface.Multiplicity)
        return true;
      this.ConnectAdditionalElement(node, interfaceInfo, context);
      // For products with the accessory head interface, the node's share is first subtracted from
      // the scoped parent. Its override is then set to zero on a separate line, or cleared to fall
      // back to catalogue data, and the new share is added back. This keeps the parent total
      // consistent.
      if (node.ProductInfo.Interfaces.Values.Any<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Model.Name == FireModelDefinitions.Fireray5000AccessoryHead)))
      {
        if (scopedParentOrSelf.PropertyBag.GetProperty<string>(FireModelDefinitions.AdditionalElement) == FireModelDefinitions.SeparateLineValue)
        {
          this.OverridePowerConsumption(scopedParentOrSelf, node, false);
          node.PropertyBag.SetProperty(FireModelDefinitions.PowerSchemeCurrentOverride, PowerSchemeCurrentData.Zero);
          this.OverridePowerConsumption(scopedParentOrSelf, node, true);
        }
        else
        {
          this.OverridePowerConsumption(scopedParentOrSelf, node, false);
          node.PropertyBag.SetProperty(FireModelDefinitions.PowerSchemeCurrentOverride, (object) null);
          this.OverridePowerConsumption(scopedParentOrSelf, node, true);
        }
      }
      return true;
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      // Initialization events are skipped so loading a project does not push counts into
      // companions.
      if (change.PropertyId == "Count" && !change.Initialization && this._trackedProducts.Contains(change.Node.ProductInfo))
      {
        Connection additionalElement = change.Node.Connections.Values.FirstOrDefault<Connection>((Func<Connection, bool>) (c => c.InterfaceInfo.IsDownDirection && c.InterfaceInfo.Model.Behavior == this._modelBehaviorName));
        // The new count is copied to the first companion inside a transaction in the current
        // runtime, so the companion keeps the same quantity as its main node.
        if (additionalElement != null && additionalElement.Nodes.Count > 0)
          change.Node.RuntimeContext.Runtime.DoTransactionInCurrent((Action<SearchContext>) (c => additionalElement.Nodes.FirstOrDefault<Node>().PropertyBag.SetProperty("Count", change.NewValue)), nameof (PropertyChanged));
      }
      else if (change.PropertyId == FireModelDefinitions.AdditionalElement)
      {
        // On initialization the setting starts disabled. ConnectionChanged enables it later once
        // enough tracked children are connected.
        if (change.Initialization)
          change.Node.PropertyBag.EnableProperty(FireModelDefinitions.AdditionalElement, false);
        else if (change.Node.IsRooted)
        {
          // Only tracked children are affected; a node without them skips connecting or removing.
          IEnumerable<Node> source = this._modelHelper.GetChildren(change.Node).Where<Node>((Func<Node, bool>) (n => this._trackedProducts.Contains(n.ProductInfo)));
          if (source.Count<Node>() > 0)
          {
            if (change.NewValue as string == FireModelDefinitions.SeparateLineValue)
              source.ForEach<Node>((Action<Node>) (c => this.ConnectAdditionalElement(c, c.ProductInfo.DownInterfaces.First<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Model.Behavior == this._modelBehaviorName)), context)));
            else if (change.NewValue as string == FireModelDefinitions.SameLineValue)
              source.ForEach<Node>((Action<Node>) (c =>
              {
                // Before the companion is removed, the back-reference on its main node is cleared
                // so the main does not keep pointing at a removed node.
                Node node = c.Connections.Values.FirstOrDefault<Connection>((Func<Connection, bool>) (i => i.InterfaceInfo.Model.Behavior == this._modelBehaviorName)).Nodes.FirstOrDefault<Node>();
                if (node == null)
                  return;
                node.PropertyBag.GetProperty<Node>(FireModelDefinitions.AdditionalElementMainNode).PropertyBag.SetProperty(FireModelDefinitions.AdditionalElementNode, (object) null);
                this._runtimeHelper.Remove(node, context);
              }));
          }
        }
        // Mirrors the accessory head handling in SatisfyBacklog: subtract, swap the override, add
        // back. The override is zero for a separate line and cleared for the same line.
        if (change.Node.ProductInfo.Interfaces.Values.Any<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Model.Name == FireModelDefinitions.Fireray5000AccessoryHead)))
        {
          Node node = change.Node.Connections.Values.FirstOrDefault<Connection>((Func<Connection, bool>) (c => c.InterfaceInfo.Model.Name == FireModelDefinitions.Fireray5000AccessoryHead)).Nodes.FirstOrDefault<Node>();
          if (node != null)
          {
            if (change.NewValue as string == FireModelDefinitions.SameLineValue)
            {
              this.OverridePowerConsumption(change.Node, node, false);
              node.PropertyBag.SetProperty(FireModelDefinitions.PowerSchemeCurrentOverride, (object) null);
              this.OverridePowerConsumption(change.Node, node, true);
            }
            else if (change.NewValue as string == FireModelDefinitions.SeparateLineValue)
            {
              this.OverridePowerConsumption(change.Node, node, false);
              node.PropertyBag.SetProperty(FireModelDefinitions.PowerSchemeCurrentOverride, PowerSchemeCurrentData.Zero);
              this.OverridePowerConsumption(change.Node, node, true);
            }
          }
        }
        // Re-evaluated after each setting change, including on initialization.
        this.CheckWarning(change.Node);
      }
    }

    private void CheckWarning(Node node)
    {
      // Unregistering first makes the method idempotent. The warning exists only while every
      // condition below holds.
      this._modelErrorRegister.Unregister(node, nameof (AdditionalLineElementInterfaceBehavior));
      if (!node.IsRooted || !node.PropertyBag.IsPropertyEnabled(FireModelDefinitions.AdditionalElement) || node.PropertyBag.GetProperty<string>(FireModelDefinitions.AdditionalElement) != FireModelDefinitions.SeparateLineValue)
        return;
      // The warning applies only to rooted nodes that have the setting enabled and set to separate
      // line, and whose product has the accessory head interface.
      if (node.ProductInfo.Interfaces.Values.Any<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Model.Name == FireModelDefinitions.Fireray5000AccessoryHead)))
        this._modelErrorRegister.Register(node, (string) null, "AdditionalLineElementInterfaceBehavior", Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources.Resources.AdditionalElementResetActionWarning, ErrorTypes.Clearable | ErrorTypes.ModelError | ErrorTypes.RuntimeError, (INavigationalView) null, DistributionActionTypes.None);
    }

    private void ConnectAdditionalElement(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
      // The main element is the scoped parent, or the node itself. Nothing happens unless that
      // element chooses a separate line.
      Node mainElement = this._modelHelper.GetScopedParentOrSelf(node);
      if (mainElement == null || mainElement.PropertyBag.GetProperty((string) FireModelDefinitions.AdditionalElement) as string != FireModelDefinitions.SeparateLineValue)
        return;
      // With no other sister line there is nowhere to place a companion, so the method ends
      // quietly.
      Node lineToConnect = this.FindNextLine(mainElement);
      if (lineToConnect != null)
      {
        InterfaceInfo downTreeInterface = mainElement.ProductInfo.DownInterfaces.First<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.IsTree));
        // Reuses an existing companion on the target line if it is either already bound to this
        // main element, or unbound with the same Count as the node.
        Node companion = lineToConnect.Connections[downTreeInterface.Model.Id].Nodes.FirstOrDefault<Node>((Func<Node, bool>) (n => n.Connections.ContainsKey(interfaceInfo.Model.Id) && (n.PropertyBag.GetProperty(FireModelDefinitions.AdditionalElementMainNode) as Node == mainElement || n.PropertyBag.GetProperty(FireModelDefinitions.AdditionalElementMainNode) == null && n.Count == node.Count)));
        if (companion == null)
        {
          string attributeValue;
          // Without the additional element attribute on the main product, nothing is created and
          // companion stays null.
          if (mainElement.ProductInfo.Attributes.TryGet<string>(this._additionalElementAttributeId, out attributeValue))
          {
            ProductInfo product = this._modelHelper.FindProduct(attributeValue);
            companion = this._runtimeHelper.Create(product, node.Count, context, lineToConnect);
            companion.CalculatedNode = true;
            if (mainElement.RuntimeContext.Selector.GeneralSettings.IsAddAnimationEnabled)
              companion.PropertyBag.SetProperty("JustAdded", mainElement.PropertyBag.GetProperty("JustAdded"));
            // New companions go after the last existing companion on the target line, or after the
            // last separate-line element whose next line is this element's own line. This keeps
            // the order on both lines aligned.
            Node insertAfter = lineToConnect.Connections[downTreeInterface.Model.Id].Nodes.LastOrDefault<Node>((Func<Node, bool>) (n => n.ProductInfo.UpInterfaces.Any<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Model.Behavior == this._modelBehaviorName)) || this.IsElementWithAdditionalHead(n) && this.FindNextLine(n) == this._modelHelper.GetParentOrTemp(mainElement)));
            int continuityConnectionIndex = insertAfter != null ? lineToConnect.Connections[downTreeInterface.Model.Id].Nodes.IndexOf(insertAfter) : -1;
            // When no such node exists, the index is -1, so the companion is inserted at position
            // 0.
            this._runtimeHelper.Connect(companion, downTreeInterface, lineToConnect, context, continuityConnectionIndex + 1);
            this._runtimeHelper.Connect(node, interfaceInfo, companion, context);
          }
        }
        else
          this._runtimeHelper.Connect(node, interfaceInfo, companion, context);
        if (companion == null)
          return;
        // The power override is set only when this node is the companion's first connection, so
        // later connections do not overwrite it.
        if (companion.Connections[interfaceInfo.Model.Id].Nodes.Count == 1)
        {
          if (mainElement.ProductInfo.Interfaces.Values.Any<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Model.Name == FireModelDefinitions.Fireray5000AccessoryHead)))
          {
            // Accessory head mains use a fixed override of 2.5 for each of the three primary
            // figures. Other mains take the node product's primary line current, with the second
            // component zero.
            companion.PropertyBag.SetProperty(FireModelDefinitions.PowerSchemeCurrentOverride, (object) new PowerSchemeCurrentData(new PowerSchemeCurrent(2.5M, 2.5M, 2.5M), PowerSchemeCurrent.Zero));
          }
          else
          {
            PowerSchemeProductInfo productInfo = this._powerSchemeDataService.GetProductInfo(node.ProductInfo);
            companion.PropertyBag.SetProperty(FireModelDefinitions.PowerSchemeCurrentOverride, (object) new PowerSchemeCurrentData(productInfo.CurrentData.PrimaryLine, PowerSchemeCurrent.Zero));
          }
        }
        // Main and companion reference each other. PropertyChanged reads the companion's reference
        // back when the companion is removed.
        mainElement.PropertyBag.SetProperty(FireModelDefinitions.AdditionalElementNode, (object) companion);
        companion.PropertyBag.SetProperty(FireModelDefinitions.AdditionalElementMainNode, (object) mainElement);
        Node parentOrTemp = this._modelHelper.GetParentOrTemp(mainElement);
        int position = parentOrTemp.Connections[downTreeInterface.Model.Id].Nodes.IndexOf(mainElement);
        // Searches the siblings before the main element for the nearest anchor. An anchor is
        // either a main whose companion lies on the target line, or a companion that is unbound or
        // bound to a main on that line.
        Node anchor = parentOrTemp.Connections[downTreeInterface.Model.Id].Nodes.Take<Node>(position).LastOrDefault<Node>((Func<Node, bool>) (n =>
        {
          if (n.ProductInfo.Attributes.ContainsString(this._additionalElementAttributeId) && n.PropertyBag.GetProperty<Node>(FireModelDefinitions.AdditionalElementNode) != null && this._modelHelper.GetParentOrTemp(n.PropertyBag.GetProperty<Node>(FireModelDefinitions.AdditionalElementNode)) == lineToConnect)
            return true;
          return n.ProductInfo.UpInterfaces.Any<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Model.Behavior == this._modelBehaviorName)) && (n.PropertyBag.GetProperty(FireModelDefinitions.AdditionalElementMainNode) == null || n.PropertyBag.GetProperty<Node>(FireModelDefinitions.AdditionalElementMainNode) != null && this._modelHelper.GetParentOrTemp(n.PropertyBag.GetProperty<Node>(FireModelDefinitions.AdditionalElementMainNode)) == lineToConnect);
        }));
        int anchorIndex = anchor != null ? parentOrTemp.Connections[downTreeInterface.Model.Id].Nodes.IndexOf(anchor) : -1;
        // Padding is the set of siblings strictly between the anchor and the main element. With
        // the main at position 5 and the anchor at index 2, Skip(3).Take(2) yields indices 3 and
        // 4. With no anchor, Skip(0).Take(5) yields indices 0 to 4.
        IEnumerable<Node> collection = parentOrTemp.Connections[downTreeInterface.Model.Id].Nodes.Skip<Node>(anchorIndex + 1).Take<Node>(position - anchorIndex - 1);
        companion.PropertyBag.SetProperty(FireModelDefinitions.ElementsPaddingProperty, (object) new List<Node>(collection));
      }
    }

    /// <summary>
    /// Returns the line after the node's parent among its sister lines, or the one before it when
    /// the parent is last. For lines [A, B, C], parent A gives B and parent C gives B. A single
    /// line gives null.
    /// </summary>
    private Node FindNextLine(Node node)
    {
      Node parentWithConnectionInterface = this._modelHelper.GetParent(node, out InterfaceInfo _);
      if (parentWithConnectionInterface != null)
      {
        List<Node> sisterLines = this._additionalElementHelper.GetSisterLines(parentWithConnectionInterface);
        int index = sisterLines.IndexOf(parentWithConnectionInterface);
        if (index >= sisterLines.Count - 1)
          return index > 0 ? sisterLines.ElementAt<Node>(index - 1) : (Node) null;
        return sisterLines.ElementAt<Node>(index + 1);
      }
      return (Node) null;
    }

    private bool IsElementWithAdditionalHead(Node node)
    {
      // True only for products carrying the additional element attribute whose setting is enabled
      // and set to separate line.
      return node.ProductInfo.Attributes.ContainsString(this._additionalElementAttributeId) && node.PropertyBag.IsPropertyEnabled(FireModelDefinitions.AdditionalElement) && node.PropertyBag.GetProperty(FireModelDefinitions.AdditionalElement) as string == FireModelDefinitions.SeparateLineValue;
    }

    /// <summary>
    /// Reads both currents, using the override when set and the power scheme catalogue data
    /// otherwise, then adds or subtracts them into the main override. Because the additional node's
    /// current is read at call time, callers subtract before changing that node's override and add
    /// after.
    /// </summary>
    private void OverridePowerConsumption(Node main, Node additional, bool add)
    {
      PowerSchemeCurrentData mainCurrent = main.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerSchemeCurrentOverride) ?? this._powerSchemeDataService.GetProductInfo(main.ProductInfo).CurrentData;
      PowerSchemeCurrentData additionalCurrent = additional.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerSchemeCurrentOverride) ?? this._powerSchemeDataService.GetProductInfo(additional.ProductInfo).CurrentData;
      PowerSchemeCurrentData newCurrent;
      if (add)
      {
        newCurrent = mainCurrent + additionalCurrent;
      }
      else
      {
        newCurrent = mainCurrent - additionalCurrent;
      }
      main.PropertyBag.SetProperty(FireModelDefinitions.PowerSchemeCurrentOverride, (object) newCurrent);
    }
  }
}
