/*
 * Allows a dependent product only where one of the products it depends on is already present.
 * SatisfyBacklog accepts every backlog, and the check lives in IsAvailable.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

public class DependentProductInterfaceBehavior : IDependentProduct, IRuntimeInterfaceBehavior
{
  private readonly IModelHelper _modelHelper;

  public DependentProductInterfaceBehavior(IModelHelper modelHelper) => this._modelHelper = modelHelper;

  public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context) => true;

  public bool IsAvailable(ProductInfo product, Node ?parent)
  {
    // Only the first down interface whose Behavior is a prefix of the class name counts. A null
    // product, no such interface or no parent each mean available.
    InterfaceInfo? interfaceInfo = product?.DownInterfaces.FirstOrDefault<InterfaceInfo>(new Func<InterfaceInfo, bool>(this.IsDependentProductInterface));
    if (interfaceInfo == null || parent == null)
      return true;
    IList<ProductInfo> products = interfaceInfo.Products;
    IEnumerable<ProductInfo> inScopeChildren = ((IEnumerable<Node>) this._modelHelper.GetInScopeChildrenWithSelf(parent)).Select<Node, ProductInfo>((Func<Node, ProductInfo>) (c => c.ProductInfo));
    // True when any listed product matches the product of a child in scope of parent, or of parent
    // itself.
    return products.Intersect<ProductInfo>(inScopeChildren).Any<ProductInfo>();
  }

  private bool IsDependentProductInterface(InterfaceInfo i) => i.Model.Behavior != null && "DependentProductInterfaceBehavior".StartsWith(i.Model.Behavior);
}
