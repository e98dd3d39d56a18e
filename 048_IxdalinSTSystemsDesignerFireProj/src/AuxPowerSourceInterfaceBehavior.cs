/*
 * Runs an auxiliary-power property. The choices it offers are the power sources that
 * PowerSchemeCalculator reports for a node, and the value defaults to, or is corrected to, the
 * first of them. When the value is set on an attached node, every scoped node is disconnected from
 * its current source and reattached inside one runtime transaction. Backlog satisfaction uses the
 * same attach routine, which connects either straight to the source node or to a hub part on it,
 * creating that part when it is missing. The constructor subscribes to five power interfaces, but
 * the connection-changed handler is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    [RuntimeInterface]
    [InterfaceBehaviorExport("AuxPowerSourceInterfaceBehavior")]
    internal class AuxPowerSourceInterfaceBehavior : IRuntimeInterfaceBehavior, IDefaultValueProvider, IPossibleValuesProvider,
                                                     IPropertyValidator, IPropertySetter, IRuntimeChangeConnectionObserver
    {
        private IModelHelper _helper;
        private IRuntimeHelper _runtimeHelper;
        private IRuntime _runtime;
        private DefaultPropertySetter _propertyHandler;
        private ILocalizationService _localizationService;
        private readonly ILanguageService _languageService;
        private readonly PowerSchemeCalculator _calculator;
        /// <summary>
        /// This id is resolved once by attribute name. It is used to hide the "other" power choice
        /// for products that carry the attribute with value 1.
        /// </summary>
        private readonly int _ignoreAuxPowerOtherAttributeId;

        public AuxPowerSourceInterfaceBehavior(IModelHelper helper, IRuntimeHelper runtimeHelper, IRuntime runtime,
                                               DefaultPropertySetter propertyHandler, ILocalizationService localizationService,
                                               ILanguageService languageService, PowerSchemeCalculator calculator,
                                               IRuntimeChangeController runtimeChangeController)
        {
            _helper = helper;
            _runtimeHelper = runtimeHelper;
            _propertyHandler = propertyHandler;
            _localizationService = localizationService;
            _languageService = languageService;
            _calculator = calculator;
            _runtime = runtime;
            _ignoreAuxPowerOtherAttributeId = helper.GetAttributeId("IgnoreAuxPowerOther");

            runtimeChangeController.SubscribeConnectionChanged(
                _helper.GetInterfaceIdByName(FireModelDefinitions.OtherPowerSourceToPanelInterface), this);
            runtimeChangeController.SubscribeConnectionChanged(
                _helper.GetInterfaceIdByName(FireModelDefinitions.AuxPowerInterface), this);
            runtimeChangeController.SubscribeConnectionChanged(
                _helper.GetInterfaceIdByName(FireModelDefinitions.AuxPower4CON), this);
            runtimeChangeController.SubscribeConnectionChanged(
                _helper.GetInterfaceIdByName(FireModelDefinitions.FPPPowerOfPanel), this);
            runtimeChangeController.SubscribeConnectionChanged(
                _helper.GetInterfaceIdByName(FireModelDefinitions.FPP3000PowerOfPanel), this);
        }

        public object GetDefaultValue(Node node, PropertyDefinition propertyDefinition)
        {
            // First() throws when the calculator returns no sources. ValidateValue falls back to
            // this same first source.
            return _calculator.GetSources(node).First().AuxPower;
        }

        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            // The backlog stays unsatisfied (false) while the node's scope is not attached to a
            // parent. Otherwise the method attaches and reports success, even when no source is
            // found.
            if (!IsNodeAttached(node))
            {
                return false;
            }

            AttachNodeToPowerSource(node, interfaceInfo, context);
            return true;
        }

        public IEnumerable<PossibleValue> GetPossibleValues(Node node, PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            var powerSources = _calculator.GetSources(node);

            // Only an attribute that is present with value 1 filters out the "other" entry. A
            // missing attribute or any other value keeps every source.
            if (node.ProductInfo.Attributes.TryGet(_ignoreAuxPowerOtherAttributeId, out int value) && value == 1)
            {
                powerSources = powerSources.Where(s => s.AuxPower != FireModelDefinitions.AuxPowerOther);
            }

            // Only the "other" entry gets a tooltip, made of two localized strings joined by
            // ".\n"; every other entry has a null tooltip.
            return powerSources.Select(
                    s => new PossibleValue
                         {
                             Value = s.AuxPower,
                             Tooltip = s.AuxPower == FireModelDefinitions.AuxPowerOther
                                           ? _localizationService[FireModelDefinitions.AuxPowerOtherTooltip] + ".\n" +
                                             _localizationService[FireModelDefinitions.ThirdPartyNotice]
                                           : null,
                             DisplayNameProvider = new DisplayNameProvider(
                                                     _localizationService,
                                                     _languageService,
                                                     s.AuxPower)
                         });
        }

        /// <summary>
        /// Verify and correct selection if necessary
        /// </summary>
        public bool ValidateValue(Node node, PropertyDefinition propertyDefinition, ref object value)
        {
            var powerNames = _calculator.GetSources(node).ToList();

            // A value of any type other than string makes this cast throw. A null value casts fine
            // and matches only a source whose AuxPower is null.
            var validatingValue = (string)value;
            if (powerNames.Any(p => p.AuxPower == validatingValue))
            {
                return true;
            }

            // An unknown value is replaced through the ref parameter by the first source's name,
            // and false is returned. First() throws when there are no sources.
            var firstValue = powerNames.First().AuxPower;
            value = firstValue;

            return false;
        }

        public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
        {
            var result = _propertyHandler.SetValue(node, propertyDefinition, newValue);
            // Reconnection runs only when the default setter reports success and the node's scope
            // has a parent; otherwise only the stored value changes.
            if (result && IsNodeAttached(node))
            {
                _runtime.DoTransaction((r, c) =>
                {
                    // For each scoped node, its assignments are cleared and only the connection at
                    // index 0 on its power-source interface is removed. The node is then
                    // reattached to the source the calculator now reports.
                    _calculator.GetScoped(node, out _).ForEach(n =>
                    {
                        n.PropertyBag.SetProperty(FireModelDefinitions.AuxAssignments, (object)null);
                        var powerSourceInterfaceInfo = _calculator.GetPowerSourceInterface(n);
                        if (n.Connections[powerSourceInterfaceInfo.Id].Nodes.Count > 0)
                        {
                            r.Disconnect(n, powerSourceInterfaceInfo, n.Connections[powerSourceInterfaceInfo.Id].Nodes[0], c);
                        }

                        AttachNodeToPowerSource(n, powerSourceInterfaceInfo, c);
                    });
                }, nameof(SetValue));
            }

            return result;
        }

        public void Undo(RuntimeChangeProperty change, object valueToSet, bool undo, PropertyDefinition propertyDefinition)
        {
            _propertyHandler.Undo(change, valueToSet, undo, propertyDefinition);
        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
        }

        /// <summary>
        /// With no hub interface, the node connects straight to the source node. Otherwise it
        /// reuses the part on that interface whose product is HubProduct, or creates one with count
        /// 1 under the source node, and connects to that part. A null source leaves the node
        /// unconnected.
        /// </summary>
        private void AttachNodeToPowerSource(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            var powerSource = _calculator.GetNodeSource(node);
            if (powerSource != null)
            {
                if (powerSource.InterfaceToHub == null)
                {
                    _runtimeHelper.Connect(node, interfaceInfo, powerSource.Node, context);
                }
                else
                {
                    var panelPart = powerSource.Node.Connections[powerSource.InterfaceToHub.Id]
                                               .Nodes.FirstOrDefault(s => s.ProductInfo == powerSource.HubProduct);
                    if (panelPart == null)
                    {
                        panelPart = _runtimeHelper.CreateNewAndConnect(
                            powerSource.HubProduct,
                            1,
                            powerSource.InterfaceToHub,
                            powerSource.Node,
                            context);
                    }

                    _runtimeHelper.Connect(node, interfaceInfo, panelPart, context);
                }
            }
        }

        /// <summary>
        /// A node counts as attached when the node returned by GetScopedParentOrSelf has a parent.
        /// </summary>
        private bool IsNodeAttached(Node node)
        {
            var top = _helper.GetScopedParentOrSelf(node);
            return _helper.GetParent(top) != null;
        }
    }
}
