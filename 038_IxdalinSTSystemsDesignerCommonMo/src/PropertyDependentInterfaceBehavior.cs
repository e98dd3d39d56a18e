/*
 * Keeps interfaces whose connected product depends on node properties in step with those
 * properties. At construction, it finds interfaces whose behavior name is a prefix of
 * "PropertyDependentInterfaceBehavior". It then subscribes to each property listed in their
 * comma-separated "BehaviorProperties" attribute. When such a property changes, PropertyChanged
 * removes the nodes connected on each affected interface inside one transaction and puts the
 * owning node back on the backlog. SatisfyBacklog then asks the handler for possible products and
 * creates and connects the first one.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
  internal class PropertyDependentInterfaceBehavior : 
    IRuntimeInterfaceBehavior,
    IRuntimeChangePropertyObserver
  {
    private IModelHelper _modelHelper;
    private IRuntimeChangeController _subscriber;
    private IRuntimeHelper _runtimeHelper;
    private IPropertyDependentHandler _propertyDependentHandler;
    private int _behaviorPropertiesAttribute;
    private int _propertyDependentProduct;

    public PropertyDependentInterfaceBehavior(
      IModelHelper modelHelper,
      IRuntimeHelper runtimeHelper,
      IRuntimeChangeController subscriber,
      IInfoModelProvider infoModelProvider,
      IPropertyDependentHandler propertyDependentHandler)
    {
      this._propertyDependentHandler = propertyDependentHandler;
      this._modelHelper = modelHelper;
      this._runtimeHelper = runtimeHelper;
      this._subscriber = subscriber;
      // Attribute ids are resolved once here and used both for subscribing and for matching
      // changes.
      this._behaviorPropertiesAttribute = modelHelper.GetAttributeId("BehaviorProperties");
      this._propertyDependentProduct = modelHelper.GetAttributeId("PropertyDependentProduct");
      this.SubscribeForProperties(infoModelProvider);
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      // Each node in scope, including the changed node itself, is paired with each down interface
      // of its product.
      var list = this._modelHelper.GetInScopeChildrenWithSelf(change.Node).SelectMany((Func<Node, IEnumerable<InterfaceInfo>>) (s => (IEnumerable<InterfaceInfo>) s.ProductInfo.DownInterfaces), (s, i) => new
      {
        node = s,
        inter = i
      }).Where(s => s.inter.Model.Behavior != null && "PropertyDependentInterfaceBehavior".StartsWith(s.inter.Model.Behavior)).Where(s =>
      {
        string behaviorProperties;
        // A property id must match a whole comma-separated entry: "Color,Size" matches "Size" but
        // not "Siz". Entries are not trimmed, so "Color, Size" holds " Size".
        return s.inter.Attributes.TryGet(this._behaviorPropertiesAttribute, out behaviorProperties) && ((IEnumerable<string>) behaviorProperties.Split(new[] { ',' }, StringSplitOptions.None)).Any<string>((Func<string, bool>) (t => t == change.PropertyId));
      }).ToList();
      // When nothing is affected, no transaction is started.
      if (!list.Any())
        return;
      using (IRuntimeTransaction runtimeTransaction = change.Node.RuntimeContext.Runtime.StartTransaction("PropertyChanged"))
      {
        foreach (var dependent in list)
        {
          // The connected nodes are copied into a list before removal, so the loop does not
          // enumerate the connection's own collection while removals run.
          dependent.node.Connections[dependent.inter.Id].Nodes.ToList<Node>().ForEach((Action<Node>) (host => this._runtimeHelper.Remove(host, runtimeTransaction.Context)));
          // The owner goes onto the transaction's backlog so that it is considered for a new
          // connection.
          runtimeTransaction.Context.AddBacklog(dependent.node);
        }
      }
    }

    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      IEnumerable<ProductInfo> products;
      this._propertyDependentHandler.GetPossibleProducts(node, interfaceInfo, out products, (Node) null, false);
      // First throws if the handler returns no possible products.
      this._runtimeHelper.CreateNewAndConnect(products.First<ProductInfo>(), node.Count, interfaceInfo, node, context);
      return true;
    }

    private void SubscribeForProperties(IInfoModelProvider infoModelProvider)
    {
      // Interfaces are grouped by id, and only the first interface in each group supplies the
      // behavior and attributes. The attribute indexer means each matching interface must carry
      // "BehaviorProperties". Distinct ensures each property id is subscribed only once.
      infoModelProvider.Model.Products.SelectMany<ProductInfo, InterfaceInfo>((Func<ProductInfo, IEnumerable<InterfaceInfo>>) (s => s.Interfaces.Values)).GroupBy<InterfaceInfo, int>((Func<InterfaceInfo, int>) (s => s.Id)).Select(s => new
      {
        id = s.Key,
        inter = s.First<InterfaceInfo>(),
        behavior = s.First<InterfaceInfo>().Model.Behavior
      }).Where(s => !string.IsNullOrEmpty(s.behavior) && "PropertyDependentInterfaceBehavior".StartsWith(s.behavior)).ToList().Select(s => s.inter.Attributes[this._behaviorPropertiesAttribute]).SelectMany<string, string>((Func<string, IEnumerable<string>>) (s => (IEnumerable<string>) s.Split(new[] { ',' }, StringSplitOptions.None))).Distinct<string>().ForEach<string>((Action<string>) (s => this._subscriber.SubscribePropertyChanged(s, (IRuntimeChangePropertyObserver) this)));
    }
  }
}
