/*
 * Connects the node to an available node found by the runtime helper, or else creates one with the
 * node's count.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;

#nullable enable
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

internal class FindOrCreateInterfaceBehavior : IRuntimeInterfaceBehavior
{
  private IRuntimeHelper _runtimeHelper;

  public FindOrCreateInterfaceBehavior(IRuntimeHelper runtimeHelper) => this._runtimeHelper = runtimeHelper;

  public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
  {
    ArgumentChecker.ThrowIfNullFast(node);
    ArgumentChecker.ThrowIfNullFast(interfaceInfo);
    Node target = this._runtimeHelper.FindAvailable(node, interfaceInfo, context, true);
    if (target != null)
      this._runtimeHelper.Connect(node, interfaceInfo, target, context);
    else
    {
      // Creation needs exactly one candidate product; zero or several throw
      // InvalidOperationException.
      if (interfaceInfo.Products.Count != 1)
        throw new InvalidOperationException();
      target = this._runtimeHelper.CreateNewAndConnect(interfaceInfo.Products[0], node.Count, interfaceInfo, node, context);
    }
    // False only when creation yields null.
    return target != null;
  }
}
