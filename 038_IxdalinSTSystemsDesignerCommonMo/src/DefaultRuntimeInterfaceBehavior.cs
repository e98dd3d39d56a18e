/*
 * Satisfies the interface by connecting the node to an existing available node found by the
 * runtime helper. It never creates a node and returns false when none is found.
 */
#nullable enable
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

internal class DefaultRuntimeInterfaceBehavior : IRuntimeInterfaceBehavior
{
  private IRuntimeHelper _runtimeHelper;

  public DefaultRuntimeInterfaceBehavior(IRuntimeHelper runtimeHelper) => this._runtimeHelper = runtimeHelper;

  public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
  {
    Node available = this._runtimeHelper.FindAvailable(node, interfaceInfo, context, true);
    if (available != null)
      this._runtimeHelper.Connect(node, interfaceInfo, available, context);
    return available != null;
  }
}
