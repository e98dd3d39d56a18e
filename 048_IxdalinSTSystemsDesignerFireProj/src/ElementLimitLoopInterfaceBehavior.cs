/*
 * When a rooted node's backlog is satisfied, it is connected to the nearest scoped parent that
 * already holds a connection with the same interface id. That parent, the loop, is then flagged
 * with ChangeElementLimitToLoopProperty and given an information message. The message carries the
 * loop's given name, the Ctn of the first product that offers the change interface downward, and
 * the limit read from the loop's children. On disconnect, the flag and message are cleared only
 * once the host has no node left on the change interface.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using DistributionActionTypes = Ixdalin.ST.SystemsDesigner.Common.Model.DistributionActionTypes;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class ElementLimitLoopInterfaceBehavior: IRuntimeService, IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior
    {
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _modelHelper;
        private readonly string _elementLimitToLoopUpdatedMessage = Resources.ElementLimitToLoopUpdatedMessage;
        private readonly int _changeElementLimitToLoopInterfaceId;
        private readonly int _productLoopLimitationsAttributeId;
        
        public ElementLimitLoopInterfaceBehavior(IRuntimeHelper runtimeHelper, IModelErrorRegister modelErrorRegister, IModelHelper modelHelper, IRuntimeChangeController runtimeChangeController)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

            _runtimeHelper = runtimeHelper;
            _modelErrorRegister = modelErrorRegister;
            _modelHelper = modelHelper;
            // Both ids are resolved once here, and every later lookup compares against these
            // cached values.
            _productLoopLimitationsAttributeId = modelHelper.GetAttributeId(FireModelDefinitions.ProductLoopLimitationsAttribute);
            _changeElementLimitToLoopInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.ChangeElementLimitToLoopInterfaceId);
        }

        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(context);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);

            // Unrooted nodes report success without connecting, so the backlog is left to be
            // resolved once they are placed in the tree.
            if (!node.IsRooted)
            {
                return true;
            }

            // First throws if no scoped parent carries a connection with this interface id, so a
            // rooted node is expected to sit under such a loop.
            Node loop = _modelHelper.GetScopedParents(node).First(i => i.Connections.Any(c => c.Value.InterfaceInfo.Id == interfaceInfo.Id));

            _runtimeHelper.Connect(node, interfaceInfo, loop, context, -1);
            // The flag is set before the message is registered, so the flag and the message are
            // both present once this method returns.
            loop.PropertyBag.SetProperty(FireModelDefinitions.ChangeElementLimitToLoopProperty, true);
            RegisterMessage(loop, _elementLimitToLoopUpdatedMessage);

            return true;
        }

        public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(host);

            // When other nodes still occupy the change interface on the host, the flag and message
            // stay in place for them.
            if (!ThereIsLinearHeat(host))
            {
                host.PropertyBag.SetProperty(FireModelDefinitions.ChangeElementLimitToLoopProperty, false);
                UnRegisterMessage(host);
            }
        }

        private bool ThereIsLinearHeat(Node loop)
        {
            // This is true only when the connection exists, is not null and holds at least one
            // node.
            return loop.Connections.TryGetValue(_changeElementLimitToLoopInterfaceId, out Connection connection)
                   && connection?.Nodes.Any() == true;
        }

        private void RegisterMessage(Node loop, string message)
        {
            // Any previous message is removed first, so connecting several nodes to one loop
            // leaves a single message keyed by the property name.
            _modelErrorRegister.Unregister(loop, FireModelDefinitions.ChangeElementLimitToLoopProperty);
            var errorMessage = FormatErrorMessage(loop, message);
            _modelErrorRegister.Register(loop, null, FireModelDefinitions.ChangeElementLimitToLoopProperty, errorMessage, ErrorTypes.Information, null, DistributionActionTypes.None);
        }

        private void UnRegisterMessage(Node loop)
        {
            _modelErrorRegister.Unregister(loop, FireModelDefinitions.ChangeElementLimitToLoopProperty);
        }

        private string FormatErrorMessage(Node loop, string message)
        {
            var loopName = loop.PropertyBag.GetProperty<string>(DynamicPropertyBag.KnownPropertyIds.GivenName);
            // The placeholders are {0} for the loop name, {1} for the linear heat product's Ctn
            // and {2} for the loop limit.
            return string.Format(message, loopName, GetLinearHeat().Ctn, GetLimit(loop));
        }

        private ProductInfo GetLinearHeat()
        {
            // This returns the first product in the model whose down interfaces include the change
            // interface, or null if none does.
            return _modelHelper.AllProducts.FirstOrDefault(s => s.DownInterfaces.Any(i => i.Id == _changeElementLimitToLoopInterfaceId));
        }

        private int GetLimit(Node loop)
        {
            // The first child whose product attributes carry the loop limitations attribute is
            // chosen, and that attribute is then read a second time into limit. For example, with
            // children A (no attribute) and B (limit 64), the result is 64. First throws when no
            // child has the attribute.
            _modelHelper.GetChildren(loop).First(node => node.ProductInfo.Attributes.TryGet(_productLoopLimitationsAttributeId, out int _)).ProductInfo.Attributes.TryGet(_productLoopLimitationsAttributeId, out int limit);
            return limit;
        }
    }
}
