/*
 * When IsActive is set, connects a node to a host for an interface, preferring the first scoped
 * parent whose product is among the interface's products and otherwise asking the runtime helper
 * for an available host. After connecting, it checks the host's connection for that interface and
 * registers a distribution error on each connected node at which the running total of node counts
 * exceeds the interface multiplicity.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI {
    internal class DistributionLimitInterfaceBehavior : IRuntimeInterfaceBehavior {
        private IRuntimeHelper _runtimeHelper;
        private IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _helper;

        public DistributionLimitInterfaceBehavior(IRuntimeHelper runtimeHelper, IModelErrorRegister modelErrorRegister, IModelHelper helper) {
            ArgumentChecker.ThrowIfNullFast(helper);
            _runtimeHelper = runtimeHelper;
            _helper = helper;
            _modelErrorRegister = modelErrorRegister;
            // Starts inactive, so SatisfyBacklog connects nothing until IsActive is set to true.
            IsActive = false;
        }

        public bool IsActive { get; set; }

        public bool SatisfyBacklog(Node node,
            InterfaceInfo interfaceInfo, SearchContext context)
        {
            if (!IsActive)
            {
                return true;
            }

            var scopedParents = _helper.GetScopedParents(node).Where(s => interfaceInfo.Products.Contains(s.ProductInfo)).ToList();

            Node host = scopedParents.Count != 0 ? scopedParents.First() : _runtimeHelper.FindAvailable(node, interfaceInfo, context, false);

            if (host != null) {
                _runtimeHelper.Connect(node, interfaceInfo, host, context);

                ValidateLimit(node, interfaceInfo, host);
            }

            // Returns true even when no host was found.
            return true;
        }

        private void ValidateLimit(Node node, InterfaceInfo interfaceInfo, Node host)
        {
            var connection = host.Connections[interfaceInfo.Id];
            int max = connection.InterfaceInfo.Multiplicity;
            // One error ID per interface model name, so each interface gets its own distribution
            // error.
            string errorID = nameof(DistributionLimitInterfaceBehavior) + interfaceInfo.Model.Name;
            // Despite its name, this is a running total. With multiplicity 3 and node counts 2, 2
            // and 1, the totals are 2, 4 and 5, so the second and third nodes are flagged.
            int excessiveElementCount = 0;
            foreach (var connectedNode in connection.Nodes)
            {
                excessiveElementCount += connectedNode.Count;
                if (excessiveElementCount > max)
                {
                    _modelErrorRegister.Register(connectedNode, null, errorID, "Distribution error", ErrorTypes.Modelling | ErrorTypes.Element);
                }
            }
        }

    }
}
