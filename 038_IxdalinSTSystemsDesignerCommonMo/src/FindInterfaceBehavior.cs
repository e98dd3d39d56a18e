/*
 * Connects a node to its nearest ancestor whose product is listed on the interface, walking up one
 * parent at a time until there is none left. Returns true even when no ancestor matches and
 * nothing is connected, so the backlog counts as satisfied either way.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;

#nullable enable
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

internal class FindInterfaceBehavior : IRuntimeInterfaceBehavior
{
  private readonly IModelHelper _modelHelper;
  private readonly IRuntimeHelper _runtimeHelper;

  public FindInterfaceBehavior(IModelHelper modelHelper, IRuntimeHelper runtimeHelper)
  {
    this._modelHelper = modelHelper;
    this._runtimeHelper = runtimeHelper;
  }

  public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
  {
    ArgumentChecker.ThrowIfNullFast(node);
    ArgumentChecker.ThrowIfNullFast(interfaceInfo);
    Node parent = this._modelHelper.GetParent(node);
    while (parent != null)
    {
      if (interfaceInfo.Products.Contains(parent.ProductInfo))
      {
        this._runtimeHelper.Connect(node, interfaceInfo, parent, context);
        break;
      }
      parent = this._modelHelper.GetParent(parent);
    }
    return true;
  }
}
