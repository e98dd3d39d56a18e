/*
 * Works out, for each system, panel and loop node, the largest number of LSN elements it may hold,
 * stores it in the MaxLsnElements property and registers an error when the node's LsnElements
 * count goes over it. The change handlers never compute anything themselves: they queue the
 * affected nodes into the runtime pipeline, and the pipeline later calls Calculate for each queued
 * node. Limits come from a product attribute such as "200/100", whose second value is used only
 * for two-loop panels when legacy FPA firmware is set on the root. Panels in networking mode,
 * unless compact, get half of that value, and loops lose the loop-buffer percentage. A firmware
 * change also posts an information message on each two-loop panel, and a panel type change removes
 * it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class LsnElementsCalculator :
        IRuntimeService,
        IRuntimeChangePropertyObserver,
        IRuntimeChangeConnectionObserver,
        IPipelineCalculator
    {
        /// <summary>
        /// Fallback limit for a system without networking mode that has no panel.
        /// </summary>
        public const int DefaultLimit = 254;
        /// <summary>
        /// Key for the firmware-change information message, so that a panel type change or a later
        /// firmware change can unregister the message by the same key.
        /// </summary>
        private const string InfoMessageFirmwareId = "LsnElementsCalculatorFirmwareMessage";
        private readonly IRuntime _runtime;
        private IRuntimeHelper _runtimeHelper;
        private IModelHelper _modelHelper;
        private IModelErrorRegister _modelErrorRegister;
        private IRuntimeChangeController _runtimeChange;
        private IPropertyDependentHandler _propertyDependentHandler;
        private readonly ILocalizationService _localizationService;
        private int _panelToSystemId;
        private int _modulesToPanelId;
        private int _panelTypesToPanelId;
        private readonly int _maxLsnElementsAttributeId;
        private readonly int _switchToClassicLoopInterfaceId;
        private readonly ClassicLoopDataProvider _classicLoopDataProvider;
        private readonly LimitLoopDataProvider _limitLoopDataProvider;
        /// <summary>
        /// Ids of products that connect to a system, or that are loop modules carrying the maximum
        /// LSN attribute; LsnElements and firmware changes re-queue only nodes of these products.
        /// </summary>
        private HashSet<int> _relatedProducts;
        public LsnElementsCalculator(
            IRuntime runtime,
            IRuntimeHelper runtimeHelper,
            IRuntimeChangeController runtimeChange,
            IModelHelper modelHelper,
            IModelErrorRegister modelErrorRegister,
            IPropertyDependentHandler propertyDependentHandler,
            ILocalizationService localizationService,
            ClassicLoopDataProvider classicLoopDataProvider,
            LimitLoopDataProvider limitLoopDataProvider)
        {
            _runtime = runtime;
            _runtimeHelper = runtimeHelper;
            _modelHelper = modelHelper;
            _modelErrorRegister = modelErrorRegister;
            _runtimeChange = runtimeChange;
            _propertyDependentHandler = propertyDependentHandler;
            _localizationService = localizationService;
            _classicLoopDataProvider = classicLoopDataProvider;
            _limitLoopDataProvider = limitLoopDataProvider;

            // The ids have to be resolved before the subscriptions and before _relatedProducts is
            // built, because IsLoop and IsPanelOrSystem read them.
            _panelTypesToPanelId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelTypesToPanel);
            _panelToSystemId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
            _modulesToPanelId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.LineModulesToPanel);
            _maxLsnElementsAttributeId = _modelHelper.GetAttributeId(FireModelDefinitions.MaximumLsnElementsAttribute);
            _switchToClassicLoopInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.SwitchToClassicLoopInterface);

            // Each property subscribed here has its own branch in PropertyChanged; a subscribed
            // property without a branch would reach the InvalidOperationException there.
            _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
            _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.LoopBufferProperty, this);
            _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.LsnElementsProperty, this);
            _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.NetworkingModeProperty, this);
            _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionFpa, this);

            _runtimeChange.SubscribeConnectionChanged(_panelTypesToPanelId, this);
            _runtimeChange.SubscribeConnectionChanged(_switchToClassicLoopInterfaceId, this);
            _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.SwitchToClassicLoopProperty, this);
            _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.ChangeElementLimitToLoopProperty, this);

            _relatedProducts = new HashSet<int>(
                _modelHelper.AllProducts.Where(p => IsPanelOrSystem(p) || IsLoop(p)).Select(s => s.Id));
        }
        /// <summary>
        /// Called by the pipeline for each queued node. Nodes that are not rooted are skipped. A
        /// maximum of 0 or less is not validated: this is int.MinValue for a panel with no panel
        /// type, or 0 for a loop whose buffer is 100 percent.
        /// </summary>
        public void Calculate(Node node, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            if (node.IsRooted)
            {
                var maximum = UpdateMaximum(node);
                if (maximum > 0)
                {
                    ValidateLimit(node, maximum);
                }
            }
        }
        /// <summary>
        /// On a connect, the system that the remote node is attached to is queued as well, because
        /// a system without networking takes its limit from its first panel. The remote node itself
        /// is queued on both connect and disconnect.
        /// </summary>
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            if (change.Connect)
            {
                var systemOfRemoteNode = GetNodeByConnectionId(change.RemoteNode, _panelToSystemId);
                if (systemOfRemoteNode != null)
                {
                    _runtime.AddToPipeline(this, systemOfRemoteNode);
                }
            }

            _runtime.AddToPipeline(this, change.RemoteNode);
        }
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            var id = change.PropertyId;
            var node = change.Node;

            // LsnElements changes on nodes of unrelated products are ignored.
            if (id == FireModelDefinitions.LsnElementsProperty)
            {
                if (_relatedProducts.Contains(node.ProductInfo.Id))
                {
                    _runtime.AddToPipeline(this, node);
                }
            }
            else if (id == FireModelDefinitions.NetworkingModeProperty ||
                     id == FireModelDefinitions.LoopBufferProperty ||
                     id == FireModelDefinitions.SwitchToClassicLoopProperty ||
                     id == FireModelDefinitions.ChangeElementLimitToLoopProperty)
            {
                _runtime.AddToPipeline(this, node);
            }
            else if (id == FireModelDefinitions.PanelTypeProperty)
            {
                UpdateLsnElementsForPanelTypeChange(change);
            }
            else if (id == FireModelDefinitions.FirmwareVersionFpa)
            {
                UpdateLsnElementsForFirmwareVersionChange(change);
            }
            else
            {
                // Only subscribed properties reach this method, so any other id means a
                // subscription was added here without a matching branch above.
                throw new InvalidOperationException();
            }
        }
        /// <summary>
        /// Requeues the system and every related-product node that GetChildren(system, 2) returns,
        /// because the legacy flag changes the limits of two-loop panels and their loops.
        /// </summary>
        private void UpdateLsnElementsForFirmwareVersionChange(RuntimeChangeProperty change)
        {
            var system = change.Node;
            _runtime.AddToPipeline(this, system);
            _modelHelper.GetChildren(system, 2)
                .Where(c => _relatedProducts.Contains(c.ProductInfo.Id))
                .ForEach(c => _runtime.AddToPipeline(this, c));
            // While the model is still initializing, no information message is posted.
            if (!change.Initialization)
            {
                RegisterInfoMessage();
            }
        }
        /// <summary>
        /// The firmware message is removed first, since the panel may no longer be a two-loop
        /// panel. Then the panel and its related line modules are queued, so that their limits are
        /// recomputed for the new type.
        /// </summary>
        private void UpdateLsnElementsForPanelTypeChange(RuntimeChangeProperty change)
        {
            var changedPanel = change.Node;
            _modelErrorRegister.Unregister(changedPanel, InfoMessageFirmwareId);
            _runtime.AddToPipeline(this, changedPanel);
            changedPanel.Connections[_modulesToPanelId].Nodes
                .Where(module => _relatedProducts.Contains(module.ProductInfo.Id))
                .ForEach(loop => _runtime.AddToPipeline(this, loop));
        }
        /// <summary>
        /// For each two-loop panel under the root, replaces the firmware message with one that
        /// states the new limit. This is the limit of the first module product on the panel's
        /// modules interface that carries the maximum LSN attribute. First throws if there is no
        /// such product.
        /// </summary>
        private void RegisterInfoMessage()
        {
            var legacy = FpaLegacyFirmwareIsConfigured();
            var loopPanels = _modelHelper.GetChildren(_runtime.Root, 1).Where(panel => IsTwoLoopPanel(panel));
            var panelTemplate = _localizationService.GetValue("LoopFirePanel");

            foreach (var panel in loopPanels)
            {
                _modelErrorRegister.Unregister(panel, InfoMessageFirmwareId);
                var loopProduct = panel.ProductInfo.Interfaces[_modulesToPanelId].Products
                    .First(p => p.Attributes.ContainsString(_maxLsnElementsAttributeId));
                var configuredLimit = GetConfiguredLimit(loopProduct, legacy);
                var messageTemplate = legacy ?
                    Resources.LsnLimitLegacyFirmwareChangeInfoMessage :
                    Resources.LsnLimitLatestFirmwareChangeInfoMessage;
                var message = string.Format(messageTemplate, panelTemplate, configuredLimit);

                _modelErrorRegister.Register(panel, null, InfoMessageFirmwareId, message, ErrorTypes.Information |
                                                                                         ErrorTypes.SendPlanAndProposal |
                                                                                         ErrorTypes.HmpTransfer);
            }
        }
        /// <summary>
        /// A negative result is not stored, so a panel without a panel type keeps its earlier
        /// MaxLsnElements value.
        /// </summary>
        private int UpdateMaximum(Node node)
        {
            var max = GetMaximum(node);
            if (max >= 0)
            {
                node.PropertyBag.SetProperty(FireModelDefinitions.MaxLsnElementsProperty, max);
            }
            return max;
        }
        /// <summary>
        /// Sorts nodes by the modules-to-panel interface on their product. Where it points down,
        /// the node is a loop. Where it points the other way, the node is a panel. Where it is
        /// missing, the node is a system.
        /// </summary>
        private int GetMaximum(Node node)
        {
            int result;
            if (node.ProductInfo.Interfaces.TryGetValue(_modulesToPanelId, out var i))
            {
                if (i.IsDownDirection)
                {
                    result = GetLoopMaximum(node);
                }
                else
                {
                    result = GetPanelMaximum(node);
                }
            }
            else
            {
                result = GetSystemMaximum(node);
            }
            return result;
        }
        private int GetSystemMaximum(Node system)
        {
            int result;
            if (system.PropertyBag.PropertyEquals(FireModelDefinitions.NetworkingModeProperty, true))
            {
                // In networking mode the system product's own attribute sets the limit, always
                // with its first (non-legacy) value.
                result = GetConfiguredLimit(system.ProductInfo);
            }
            else
            {
                // Without networking, the limit comes from the first panel: GetChildren lists the
                // system itself first, so Skip(1) gives its first child.
                var panel = _modelHelper.GetChildren(system, 1).Skip(1).FirstOrDefault();
                if (panel != null)
                {
                    result = GetPanelMaximum(panel);
                }
                else
                {
                    // With no panel, the default limit of 254 applies.
                    result = DefaultLimit;
                }
            }
            return result;
        }
        /// <summary>
        /// Takes the limit from the first panel-type node connected to the panel. For example, the
        /// attribute "200/100" on a two-loop panel with legacy firmware gives 100, and networking
        /// mode then halves it to 50. The division is integer division, so 255 becomes 127.
        /// </summary>
        private int GetPanelMaximum(Node panel)
        {
            int result;
            var product = panel.Connections[_panelTypesToPanelId].Nodes.FirstOrDefault();
            if (product != null)
            {
                var legacy = IsTwoLoopPanel(panel) && FpaLegacyFirmwareIsConfigured();
                result = GetConfiguredLimit(product.ProductInfo, legacy);
                if (panel.PropertyBag.PropertyEquals(FireModelDefinitions.NetworkingModeProperty, true) &&
                    !IsCompactPanel(panel))
                {
                    result /= 2;
                }
            }
            else
            {
                // With no panel type connected, there is no limit; Calculate and UpdateMaximum
                // both skip a negative result.
                result = int.MinValue;
            }
            return result;
        }
        /// <summary>
        /// The classic-loop switch takes precedence over the element-limit switch, and only when
        /// both are off does the loop's own attribute apply. The loop buffer percentage is then
        /// removed. The multiplication comes before the division to keep precision: 254 with a
        /// buffer of 10 gives 254 * 90 / 100 = 228.
        /// </summary>
        private int GetLoopMaximum(Node loop)
        {
            int result;
            int loopBuffer;
            if (loop.PropertyBag.GetProperty<bool>(FireModelDefinitions.SwitchToClassicLoopProperty))
            {
                result = _classicLoopDataProvider.GetMaxLoopElements(loop);
            }
            else if (loop.PropertyBag.GetProperty<bool>(FireModelDefinitions.ChangeElementLimitToLoopProperty))
            {
                result = _limitLoopDataProvider.GetMaxLoopElements(loop);
            }
            else
            {
                var panel = _modelHelper.GetParentOrTemp(loop);
                var legacy = IsTwoLoopPanel(panel) && FpaLegacyFirmwareIsConfigured();
                result = GetConfiguredLimit(loop.ProductInfo, legacy);
            }
            loopBuffer = loop.PropertyBag.GetProperty<int>(FireModelDefinitions.LoopBufferProperty);
            return result * (100 - loopBuffer) / 100;
        }
        /// <summary>
        /// A count equal to the maximum is allowed; only a strictly larger count triggers the
        /// error. The message is passed in as a delegate rather than as a built string.
        /// </summary>
        private void ValidateLimit(Node node, int maxElementsCount)
        {
            var lsns = node.PropertyBag.GetProperty<int>(FireModelDefinitions.LsnElementsProperty);
            _modelErrorRegister.RegisterOrNot(lsns > maxElementsCount, node, FireModelDefinitions.LsnElementsProperty,
                nameof(LsnElementsCalculator), () => GetMessage(node, maxElementsCount));
        }
        /// <summary>
        /// The root is named by its ProjectName through the system header format; all other nodes
        /// are named by their GivenName.
        /// </summary>
        private string GetMessage(Node node, int maxElementsCount)
        {
            var name = node == _runtime.Root
                ? string.Format(Resources.SystemHeaderFormat,
                    node.PropertyBag.GetProperty<string>("ProjectName"))
                : node.PropertyBag.GetProperty<string>("GivenName");
            return string.Format(Resources.MaximumLsnElementsError, name, maxElementsCount);
        }

        /// <summary>
        /// Returns null when the connection is absent or has no node list.
        /// </summary>
        private Node GetNodeByConnectionId(Node node, int connectionId)
        {
            if (node.Connections.TryGetValue(connectionId, out var connection))
            {
                return connection.Nodes?.FirstOrDefault();
            }
            return null;
        }
        private bool IsCompactPanel(Node node)
        {
            return node.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty,
                "AvenarCompactFirePanel");
        }
        private bool IsTwoLoopPanel(Node node)
        {
            return node.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty,
                "LoopFirePanel");
        }
        private bool FpaLegacyFirmwareIsConfigured()
        {
            return _runtime.Root.PropertyBag.PropertyEquals(FireModelDefinitions.FirmwareVersionFpa,
                FireModelDefinitions.FirmwareVersionFpaLegacy);
        }
        /// <summary>
        /// Splits the attribute on '/' and parses each part. For example, "200/100" gives 100 when
        /// legacy is true and 200 otherwise, and "200" gives 200 either way. The code throws when
        /// the attribute is missing, and int.Parse throws on a part that is not a number.
        /// </summary>
        private int GetConfiguredLimit(ProductInfo product, bool legacy = false)
        {
            if (product.Attributes.TryGet(_maxLsnElementsAttributeId, out string attributeValue))
            {
                var values = attributeValue.Split('/').Select(s => int.Parse(s)).ToList();

                if (legacy && values.Count == 2)
                {
                    return values[1];
                }

                return values[0];
            }
            throw new InvalidOperationException();
        }
        /// <summary>
        /// A loop is a product that has the modules-to-panel interface and also carries the maximum
        /// LSN attribute.
        /// </summary>
        private bool IsLoop(ProductInfo p)
        {
            return p.Interfaces.Values.Any(r => r.Id == _modulesToPanelId) &&
                   p.Attributes.ContainsString(_maxLsnElementsAttributeId);
        }
        private bool IsPanelOrSystem(ProductInfo p)
        {
            return p.Interfaces.Values.Any(r => r.Id == _panelToSystemId);
        }
    }
}
