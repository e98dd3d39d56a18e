/*
 * Creates and maintains a redundant twin for nodes that need redundancy. SatisfyBacklog is reached
 * from the backlog or from non-initial changes of "NeedsRedundancy" or "Count". When the flag is
 * set and no twin exists, it creates one under a redundant parent; when a twin exists, it copies
 * the count; once the flag is cleared, it removes the twin. The twin's product is the allowed
 * product whose "ProductMirrors" attribute names the node's product model. Disconnecting a node on
 * this interface removes its host.
 */
using System;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
  internal class RedundantInterfaceBehavior : 
    IRuntimeInterfaceBehavior,
    IRuntimeChangePropertyObserver,
    IRuntimeInterfaceDisconnectingBehavior
  {
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly IModelHelper _modelHelper;
    private readonly int _productMirrorsAttributeId;

    public RedundantInterfaceBehavior(
      IRuntimeHelper runtimeHelper,
      IModelHelper modelHelper,
      IRuntimeChangeController runtimeChangeController)
    {
      this._runtimeHelper = runtimeHelper;
      this._modelHelper = modelHelper;
      this._productMirrorsAttributeId = this._modelHelper.GetAttributeId("ProductMirrors");
      runtimeChangeController.SubscribePropertyChanged("NeedsRedundancy", (IRuntimeChangePropertyObserver) this);
      runtimeChangeController.SubscribePropertyChanged("Count", (IRuntimeChangePropertyObserver) this);
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      if (change.Initialization)
        return;
      foreach (InterfaceInfo interfaceInfo in change.Node.ProductInfo.DownInterfaces.Where<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Behavior == (IRuntimeInterfaceBehavior) this)))
        this.SatisfyBacklog(change.Node, interfaceInfo, context);
    }

    public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      // The current transaction's context is used because Disconnected receives none.
      this._runtimeHelper.Remove(host, node.RuntimeContext.Runtime.CurrentTransaction.Context);
    }

    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      ArgumentChecker.ThrowIfNullFast(interfaceInfo);
      ArgumentChecker.ThrowIfNullFast(context);
      // Unrooted nodes are left untouched but still reported as satisfied.
      if (!node.IsRooted)
        return true;
      // First throws when no allowed product mirrors the node's model name; products without the
      // attribute compare as an empty string.
      ProductInfo product = interfaceInfo.Products.First<ProductInfo>((Func<ProductInfo, bool>) (p => this.GetNameOfRedundantMirror(p) == node.ProductInfo.Model.Name));
      if (node.PropertyBag.GetProperty<bool>("NeedsRedundancy"))
      {
        // When a twin already exists, only its Count is updated; for example, a node with Count 4
        // sets its twin to Count 4.
        if (node.Connections[interfaceInfo.Id].Nodes.Count == 0)
        {
          Node redundantParent = this.GetRedundantParent(node, interfaceInfo, product);
          // With no redundant parent found, the node is queued on the backlog again instead of
          // getting a twin.
          if (redundantParent != null)
          {
            // The node's position among the redundant parent's children is passed as the index of
            // the twin's tree connection; IndexOf gives -1 when the node is not among them.
            int index = this._modelHelper.GetChildren(redundantParent, 1).ToList<Node>().IndexOf(node);
            Node nodeToConnect = this._runtimeHelper.Create(product, node.Count, context, redundantParent);
            InterfaceInfo treeInterface = nodeToConnect.ProductInfo.DownInterfaces.First<InterfaceInfo>((Func<InterfaceInfo, bool>) (s => s.IsTree));
            // The twin is attached to the tree first and only then linked to the node on the
            // redundant interface.
            this._runtimeHelper.Connect(nodeToConnect, treeInterface, redundantParent, context, index);
            this._runtimeHelper.Connect(node, interfaceInfo, nodeToConnect, context);
            // The blank CTN suffix is written to internal storage directly, while the flags go
            // through SetProperty.
            nodeToConnect.PropertyBag.InternalStorage["CtnSuffix"] = (object) " ";
            nodeToConnect.PropertyBag.SetProperty("IsRedundant", (object) true);
            nodeToConnect.PropertyBag.SetProperty("JustAdded", (object) true);
            nodeToConnect.CalculatedNode = true;
          }
          else
            context.AddBacklog(node);
        }
        else
          node.Connections[interfaceInfo.Id].Nodes.First<Node>().PropertyBag.SetProperty("Count", (object) node.Count);
      }
      else
      {
        // Once the flag is cleared, the first connected twin, if any, is removed.
        Node redundantTwin = node.Connections[interfaceInfo.Id].Nodes.FirstOrDefault<Node>();
        if (redundantTwin != null)
          this._runtimeHelper.Remove(redundantTwin, context);
      }
      return true;
    }

    private Node GetRedundantParent(
      Node node,
      InterfaceInfo interfaceInfo,
      ProductInfo redundantProduct)
    {
      Node redundantParent = null;
      Node parent = this._modelHelper.GetParent(node);
      if (parent == null)
        return (Node) null;
      Connection connection;
      // A twin of the parent on the same interface id is preferred as the home for the new twin.
      // Otherwise the parent itself is used when the twin product's tree interface accepts the
      // parent's product, and in all other cases the result is null.
      if (parent.Connections.TryGetValue(interfaceInfo.Id, out connection) && connection.Nodes.Count > 0)
        redundantParent = connection.Nodes.First<Node>();
      else if (redundantProduct.DownInterfaces.First<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.IsTree)).Products.Contains(parent.ProductInfo))
        redundantParent = parent;
      return redundantParent;
    }

    private string GetNameOfRedundantMirror(ProductInfo product)
    {
      string mirrorName;
      // A missing attribute yields an empty string.
      return !product.Attributes.TryGet(this._productMirrorsAttributeId, out mirrorName) ? string.Empty : mirrorName;
    }
  }
}
