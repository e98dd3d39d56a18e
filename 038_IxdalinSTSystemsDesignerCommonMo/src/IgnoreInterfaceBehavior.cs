/*
 * Treats every interface backlog as satisfied without reading or changing the node.
 */
#nullable enable
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

internal class IgnoreInterfaceBehavior : IRuntimeInterfaceBehavior
{
  public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context) => true;
}
