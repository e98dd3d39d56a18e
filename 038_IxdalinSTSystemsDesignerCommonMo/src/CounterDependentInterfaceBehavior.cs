/*
 * Keeps one dependent node whose count equals a numeric property of the node times the node's own
 * count. SatisfyBacklog reads the property id from the interface's BehaviorProperties attribute,
 * subscribes this object to changes of that property, and creates, resizes or removes the
 * dependent. PropertyChanged then reruns SatisfyBacklog for each matching down interface of the
 * changed node's product, so later edits keep the dependent in step.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

internal class CounterDependentInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeChangePropertyObserver
{
  private IModelHelper _modelHelper;
  private IRuntimeHelper _runtimeHelper;
  private IRuntimeChangeController _runtimeChange;
  private int _behaviorPropertiesAttributeId;

  public CounterDependentInterfaceBehavior(
    IModelHelper helper,
    IRuntimeHelper runtimeHelper,
    IRuntimeChangeController runtimeChange)
  {
    this._modelHelper = helper;
    this._runtimeHelper = runtimeHelper;
    this._runtimeChange = runtimeChange;
    this._behaviorPropertiesAttributeId = this._modelHelper.GetAttributeId("BehaviorProperties");
  }

  public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
  {
    ArgumentChecker.ThrowIfNull<RuntimeChangeProperty>((() => change));
    // An interface matches when its Behavior is a non-empty prefix of the class name, such as
    // CounterDependent, and its BehaviorProperties attribute names the changed property.
    foreach (InterfaceInfo i in ((IEnumerable<InterfaceInfo>) change.Node.ProductInfo.DownInterfaces).Where<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => !string.IsNullOrEmpty(i.Model.Behavior) && "CounterDependentInterfaceBehavior".StartsWith(i.Model.Behavior))).Where<InterfaceInfo>((Func<InterfaceInfo, bool>) (i =>
    {
      string propertyId;
      return i.Attributes.TryGet(this._behaviorPropertiesAttributeId, out propertyId) && propertyId == change.PropertyId;
    })))
      this.SatisfyBacklog(change.Node, i, context);
  }

  public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
  {
    ArgumentChecker.ThrowIfNull<Node>((() => node));
    ArgumentChecker.ThrowIfNull<InterfaceInfo>((() => interfaceInfo));
    string propertyId = null;
    interfaceInfo.Attributes.TryGet(this._behaviorPropertiesAttributeId, out propertyId);
    this._runtimeChange.SubscribePropertyChanged(propertyId, (IRuntimeChangePropertyObserver) this);
    // For example, a property value of 3 on a node of count 2 gives 6. With no dependent, one of
    // count 6 is created; a dependent of count 4 gets its Count set to 6; a result of 0 removes
    // the dependent.
    int count = (int) node.PropertyBag.GetProperty(propertyId) * node.Count;
    Node dependent = node.Connections[interfaceInfo.Id].Nodes.FirstOrDefault<Node>();
    if (count == 0)
    {
      if (dependent != null)
        this._runtimeHelper.Remove(dependent, context);
    }
    else if (dependent == null)
      this._runtimeHelper.CreateNewAndConnect(interfaceInfo.Products[0], count, interfaceInfo, node, context);
    else if (dependent.Count != count)
      dependent.PropertyBag.SetProperty("Count", (object) count);
    return true;
  }
}
