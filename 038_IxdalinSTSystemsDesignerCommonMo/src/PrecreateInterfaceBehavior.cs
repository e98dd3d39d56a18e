/*
 * Fills an interface eagerly. When the backlog reaches the interface, it creates and connects as
 * many instances of the single allowed product as that product's own interface multiplicity
 * states, and each instance takes the node's count.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
  internal class PrecreateInterfaceBehavior : IRuntimeInterfaceBehavior
  {
    private IRuntimeHelper _runtimeHelper;

    public PrecreateInterfaceBehavior(IRuntimeHelper runtimeHelper)
    {
      this._runtimeHelper = runtimeHelper;
    }

    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      ArgumentChecker.ThrowIfNullFast(interfaceInfo);
      // Exactly one allowed product is required; any other number throws.
      if (interfaceInfo.Products.Count != 1)
        throw new InvalidOperationException();
      ProductInfo product = interfaceInfo.Products[0];
      // The multiplicity comes from the product's side of the same interface id: 3 yields three
      // new nodes, and zero or a negative value yields none.
      int multiplicity = product.Interfaces[interfaceInfo.Id].Multiplicity;
      for (int index = 0; index < multiplicity; ++index)
        this._runtimeHelper.CreateNewAndConnect(product, node.Count, interfaceInfo, node, context);
      return true;
    }
  }
}
