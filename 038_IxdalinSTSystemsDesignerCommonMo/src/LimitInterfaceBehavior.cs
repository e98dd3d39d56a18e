/*
 * Enforces a maximum number of units on a limited interface and reports any overflow as model
 * warnings. SatisfyBacklog connects a node to a scoped parent that offers the interface, or else
 * to a host found by the runtime helper. Connects made there, disconnects and changes of "Count"
 * all end in RefreshErrors, which recounts the host's connection. Interfaces that carry
 * "BehaviorProperties" get one warning on the host; all other interfaces flag the surplus nodes
 * themselves. Each warning is keyed by "LimitInterfaceBehavior" plus the interface model name, so
 * every call addresses the same entry for that interface.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
  internal class LimitInterfaceBehavior : 
    IRuntimeInterfaceBehavior,
    IRuntimeInterfaceDisconnectingBehavior,
    IRuntimeChangePropertyObserver
  {
    private IRuntimeHelper _runtimeHelper;
    private IModelErrorRegister _modelErrorRegister;
    private IErrorMessageProvider _errorMessageProvider;
    private readonly IModelHelper _helper;
    /// <summary>
    /// Both attribute ids are resolved once in the constructor and reused on every refresh.
    /// </summary>
    private readonly int _behaviorPropertiesId;
    private readonly int _limitGroupId;

    public LimitInterfaceBehavior(
      IRuntimeHelper runtimeHelper,
      IModelErrorRegister modelErrorRegister,
      IErrorMessageProvider errorMessageProvider,
      IRuntimeChangeController changeController,
      IModelHelper helper)
    {
      ArgumentChecker.ThrowIfNullFast(changeController);
      ArgumentChecker.ThrowIfNullFast(helper);
      this._runtimeHelper = runtimeHelper;
      this._modelErrorRegister = modelErrorRegister;
      this._errorMessageProvider = errorMessageProvider;
      this._helper = helper;
      // The subscription is made during construction, so this instance hears "Count" changes on
      // every node; PropertyChanged narrows them to interfaces handled by this instance.
      changeController.SubscribePropertyChanged("Count", (IRuntimeChangePropertyObserver) this);
      this._behaviorPropertiesId = helper.GetAttributeId("BehaviorProperties");
      this._limitGroupId = helper.GetAttributeId("LimitInterfaceGroup");
    }

    public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
    {
      ArgumentChecker.ThrowIfNullFast(interfaceInfo);
      // The warning is cleared on the leaving node first, because RefreshErrors only visits nodes
      // that are still connected to the host.
      string errorSourceId = "LimitInterfaceBehavior" + interfaceInfo.Model.Name;
      this._modelErrorRegister.Unregister(node, errorSourceId);
      this.RefreshErrors(node, interfaceInfo, host);
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      // Only down connections whose interface uses this instance and that hold a node are
      // refreshed; the first connected node serves as the host.
      change.Node.Connections.Values.Where<Connection>((Func<Connection, bool>) (c => c.InterfaceInfo.IsDownDirection && c.InterfaceInfo.Behavior == (IRuntimeInterfaceBehavior) this && c.Nodes.Count > 0)).ForEach<Connection>((Action<Connection>) (c => this.RefreshErrors(change.Node, c.InterfaceInfo, c.Nodes.First<Node>())));
    }

    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
      // A scoped parent whose product is allowed on the interface wins, and FindAvailable is only
      // asked when there is no such parent.
      List<Node> list = this._helper.GetScopedParents(node).Where<Node>((Func<Node, bool>) (s => interfaceInfo.Products.Contains(s.ProductInfo))).ToList<Node>();
      Node host = list.Count != 0 ? list.First<Node>() : this._runtimeHelper.FindAvailable(node, interfaceInfo, context, false);
      if (host != null)
      {
        this._runtimeHelper.Connect(node, interfaceInfo, host, context);
        this.RefreshErrors(node, interfaceInfo, host, context);
      }
      // True is returned even when no host is found, leaving the node unconnected.
      return true;
    }

    private void RefreshErrors(
      Node node,
      InterfaceInfo interfaceInfo,
      Node host,
      SearchContext context = null)
    {
      // The host must already have a connection under this interface id, because the indexer is
      // used without checking.
      Connection connection = host.Connections[interfaceInfo.Id];
      int multiplicity = connection.InterfaceInfo.Multiplicity;
      // Units are counted here: a node adds its Count when its scoped parent-or-self supports
      // quantity, and 1 otherwise. For example, a quantity-capable node with Count 3 plus one
      // plain node gives 4.
      int quantity = connection.Nodes.Sum<Node>((Func<Node, int>) (n => this.SupportsQuantity(n) ? n.Count : 1));
      string errorSourceId = "LimitInterfaceBehavior" + interfaceInfo.Model.Name;
      if (interfaceInfo.Attributes.ContainsString(this._behaviorPropertiesId))
      {
        bool allLimitGroupsPresent = this.AllLimitGroupsPresent(interfaceInfo, host);
        // A negative multiplicity means no limit. With multiplicity 2, quantity 3 and every limit
        // group present, the host gets the warning.
        if (multiplicity < 0 || quantity <= multiplicity || !allLimitGroupsPresent)
          this._modelErrorRegister.Unregister(host, errorSourceId);
        else
          this._modelErrorRegister.Register(host, (string) null, errorSourceId, this._errorMessageProvider.GetMessage(connection.Nodes.First<Node>(), connection.InterfaceInfo), ErrorTypes.Node | ErrorTypes.Warning, (INavigationalView) null, DistributionActionTypes.NavigateToBoundary);
      }
      else if (quantity <= multiplicity)
      {
        // Within the limit, any earlier warnings on the connected nodes are cleared.
        connection.Nodes.ForEach<Node>((Action<Node>) (s => this._modelErrorRegister.Unregister(s, errorSourceId)));
      }
      else
      {
        // Deduplicates nodes, then walks each node's units in order (Count for quantity-capable
        // nodes, one otherwise). With multiplicity 2 and
        // nodes of Count 1 and 2, the first node and the second node's first unit are within the
        // limit, while its second unit is over.
        HashSet<Node> hashSet = new HashSet<Node>((IEnumerable<Node>) connection.Nodes);
        int unitNumber = 0;
        foreach (Node key in hashSet)
        {
          int units = this.SupportsQuantity(key) ? key.Count : 1;
          for (int index = 0; index < units; ++index)
          {
            ++unitNumber;
            // A node with several units is unregistered and registered unit by unit, so it ends
            // flagged whenever its last unit is past the limit.
            if (unitNumber <= multiplicity)
              this._modelErrorRegister.Unregister(key, errorSourceId);
            else
              this._modelErrorRegister.Register(key, (string) null, errorSourceId, this._errorMessageProvider.GetMessage(key, interfaceInfo), ErrorTypes.Node | ErrorTypes.Warning, (INavigationalView) null, DistributionActionTypes.NavigateToSource);
          }
        }
      }
    }

    private bool AllLimitGroupsPresent(InterfaceInfo interfaceInfo, Node host)
    {
      Connection connection = host.Connections[interfaceInfo.Id];
      IList<ProductInfo> products = host.ProductInfo.Interfaces[interfaceInfo.Id].Products;
      // These are the distinct limit groups of every product allowed on the host's interface;
      // products without the attribute fall into group 0. Products in groups 1, 1 and 2 give [1,
      // 2].
      List<int> limitGroups = products.Select<ProductInfo, int>((Func<ProductInfo, int>) (p => p.Attributes.TryGet(this._limitGroupId, out int group) ? group : 0)).Distinct<int>().ToList<int>();
      connection.Nodes.ForEach<Node>((Action<Node>) (n =>
      {
        if (limitGroups.Count <= 0)
          return;
        n.ProductInfo.Attributes.TryGet(this._limitGroupId, out int limitGroup);
        // Each connected node strikes its own group; removing a group that is not in the list
        // changes nothing.
        limitGroups.Remove(limitGroup);
      }));
      // With groups [1, 2] and connected nodes only in group 1, this is false, so the host warning
      // is cleared rather than raised.
      return limitGroups.Count == 0;
    }

    private bool SupportsQuantity(Node node)
    {
      IModelHelper helper = node.RuntimeContext.Helper;
      // Quantity support is read from the scoped parent's product when there is one, and otherwise
      // from the node's own product.
      return helper.SupportsQuantity(helper.GetScopedParentOrSelf(node).ProductInfo);
    }
  }
}
