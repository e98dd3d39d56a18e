/*
 * Implements a runtime interface behavior whose backlog check is delegated entirely to the
 * taxonomy property service, which receives this behavior and the stored runtime helper.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    public class SecondaryProductInterfaceBehavior : IRuntimeInterfaceBehavior
    {
        private ITaxonomyPropertyService _taxonomyPropertyService;
        private IRuntimeHelper _runtimeHelper;

        /// <summary>
        /// Both dependencies are stored as given, without null checks, and are read only by
        /// SatisfyBacklog.
        /// </summary>
        public SecondaryProductInterfaceBehavior(ITaxonomyPropertyService taxonomyPropertyService, IRuntimeHelper runtimeHelper)
        {
            _taxonomyPropertyService = taxonomyPropertyService;
            _runtimeHelper = runtimeHelper;
        }

        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            return _taxonomyPropertyService.SatisfyBacklog(node, interfaceInfo, this, _runtimeHelper, context);
        }
    }
}
