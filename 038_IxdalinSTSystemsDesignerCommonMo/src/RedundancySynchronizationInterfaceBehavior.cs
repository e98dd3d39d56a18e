/*
 * Propagates the "NeedsRedundancy" flag between related nodes. A node's flag becomes true when any
 * of its children or scoped parents, with a product allowed on the interface, has the flag set. A
 * non-initial change of the flag, or a connect on a subscribed tree interface, triggers SyncNodes,
 * which recomputes the related nodes reached through up interfaces handled here. On a disconnect,
 * the remote node and its scoped parents are recomputed instead. Connection subscriptions are
 * added lazily from SatisfyBacklog, once per interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
  internal class RedundancySynchronizationInterfaceBehavior : 
    IRuntimeInterfaceBehavior,
    IRuntimeChangePropertyObserver,
    IRuntimeChangeConnectionObserver
  {
    private readonly IModelHelper _modelHelper;
    private readonly IRuntimeChangeController _runtimeChangeController;
    /// <summary>
    /// Holds the interfaces whose products are already subscribed for connection changes; it only
    /// grows.
    /// </summary>
    private readonly HashSet<InterfaceInfo> _subscribedInterfacesCache;

    public RedundancySynchronizationInterfaceBehavior(
      IModelHelper modelHelper,
      IRuntimeChangeController runtimeChangeController)
    {
      this._modelHelper = modelHelper;
      this._runtimeChangeController = runtimeChangeController;
      this._subscribedInterfacesCache = new HashSet<InterfaceInfo>();
      this._runtimeChangeController.SubscribePropertyChanged("NeedsRedundancy", (IRuntimeChangePropertyObserver) this);
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      // Changes raised during initialization are ignored.
      if (change.Initialization)
        return;
      this.SyncNodes(change.Node, context);
    }

    public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      if (change.Connect)
      {
        this.SyncNodes(change.Node, context);
      }
      else
      {
        // The remote node and its scoped parents have lost a related node, so their down
        // interfaces handled here are recomputed.
        List<Node> parents = this._modelHelper.GetScopedParents(change.RemoteNode);
        parents.Add(change.RemoteNode);
        foreach (Node node in parents)
        {
          foreach (InterfaceInfo interfaceInfo in node.ProductInfo.DownInterfaces.Where<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Behavior == (IRuntimeInterfaceBehavior) this)))
            this.SatisfyBacklog(node, interfaceInfo, context);
        }
      }
    }

    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      this.SubscribeConnectionChangesOfRedundant(interfaceInfo);
      // Any yields false when no related node exists, so a node without such relations ends with
      // the flag false.
      bool property = this.FindProducts(node, interfaceInfo).Any<Node>((Func<Node, bool>) (n => n.PropertyBag.GetProperty<bool>("NeedsRedundancy")));
      node.PropertyBag.SetProperty("NeedsRedundancy", (object) property);
      return true;
    }

    private void SyncNodes(Node original, SearchContext context)
    {
      foreach (InterfaceInfo interfaceInfo in original.ProductInfo.UpInterfaces.Where<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.Behavior == (IRuntimeInterfaceBehavior) this)))
      {
        foreach (Node node in this.FindProducts(original, interfaceInfo))
        {
          // The related node's own interface with the same id is used, so its product must declare
          // that id.
          InterfaceInfo inter = node.ProductInfo.Interfaces[interfaceInfo.Id];
          this.SatisfyBacklog(node, inter, context);
        }
      }
    }

    private void SubscribeConnectionChangesOfRedundant(InterfaceInfo interfaceInfo)
    {
      if (this._subscribedInterfacesCache.Contains(interfaceInfo))
        return;
      // For each allowed product, this subscribes to the id of its first tree down interface;
      // First throws if a product has none.
      interfaceInfo.Products.ForEach<ProductInfo>((Action<ProductInfo>) (p => this._runtimeChangeController.SubscribeConnectionChanged(p.DownInterfaces.First<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.IsTree)).Id, (IRuntimeChangeConnectionObserver) this)));
      this._subscribedInterfacesCache.Add(interfaceInfo);
    }

    private IEnumerable<Node> FindProducts(Node node, InterfaceInfo interfaceInfo)
    {
      // Children come first, then scoped parents, filtered to products allowed on the interface.
      return this._modelHelper.GetChildren(node).Concat<Node>((IEnumerable<Node>) this._modelHelper.GetScopedParents(node)).Where<Node>((Func<Node, bool>) (n => interfaceInfo.Products.Contains(n.ProductInfo)));
    }
  }
}
