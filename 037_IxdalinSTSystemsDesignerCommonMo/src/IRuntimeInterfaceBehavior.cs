/*
 * Declares a per-node, per-interface SatisfyBacklog that returns a bool.
 * ITaxonomyPropertyService.SatisfyBacklog receives one as a parameter.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IRuntimeInterfaceBehavior
    {
        bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context);
    }
}
