/*
 * Keeps each panel node's redundancy setting in line with a set of norm rules and reports the
 * outcome through the model error register. The constructor resolves attribute and interface ids
 * and subscribes this instance to property and connection changes. The change handlers never edit
 * the redundancy setting themselves; they only queue the affected panels (the panel with
 * transmission devices, a parent, a grandparent, or all panels) into the runtime pipeline for this
 * calculator. Calculate then decides per panel whether to switch to redundant automatically,
 * register an input error, or offer an info that the redundancy can be removed.
 * `_callPointsOldValues` carries the call-point sum from before a change to the next Calculate,
 * and the "RedundancyManuallyRemoved" flag stops redundancy from being re-added automatically
 * after an edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{/// <summary>
    /// This class will handle the SwitchToRedundantPanel script.
    /// </summary>
    public class SwitchToRedundantHandler : IRuntimeService, IRuntimeChangeConnectionObserver, IRuntimeChangePropertyObserver,
        IPipelineCalculator
    {
        /// <summary>
        /// Keys for the entries this class puts in the model error register; Unregister must use
        /// the same key that Register used, so these constants tie both sides together.
        /// </summary>
        private const string InfoRedundancyAdded = "InfoRedundancyAdded";
        private const string InfoCanRemoveRedundancy = "InfoCanRemoveRedundancy";
        private const string ErrorMustAddRedundancy = "ErrorMustAddRedundancy";

        private readonly ILocalizedRules _localizedRules;
        private readonly ILocalizationService _localizationService;
        private readonly IRuntime _runtime;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _modelHelper;
        private readonly Vde0833Helper _vdeHelper;

        /// <summary>
        /// Ids resolved once in the constructor from model definitions, so the handlers below
        /// compare plain integers instead of names.
        /// </summary>
        private readonly int _switchLimitAttributeId;
        private readonly int _namedProductsAttributeId;
        private readonly bool _enableRedundancyNorm;
        private readonly int _modulesToPanelId;
        private readonly int _loopElementsToLoopId;
        private readonly int _extinguishingAreasDeviceAttributeId;
        private readonly int _maxDevicesExtinguishingAreasAttributeId;
        private readonly int _panelToSystemId;
        /// <summary>
        /// Per panel, the call-point sum seen before the first change since the last Calculate.
        /// Only the first old value is kept: for 300 → 400 → 520 before recalculation, 300 is
        /// stored. Calculate removes the entry, so each round starts from a fresh baseline.
        /// </summary>
        private readonly Dictionary<Node, int> _callPointsOldValues = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchToRedundantHandler"/> class.
        /// </summary>
        public SwitchToRedundantHandler(
            ILocalizedRules localizedRules,
            ILocalizationService localizationService,
            IModelErrorRegister modelErrorRegister,
            IModelHelper modelHelper,
            IRuntimeChangeController runtimeChangeController,
            IRuntime runtime,
            IEnumerable<Lazy<PropertyDefaultsDefinition, NamedMetadata>> defaults,
            Vde0833Helper vdeHelper)
        {
            // Only these two arguments are null-checked; they are used right here to resolve ids
            // and to subscribe.
            modelHelper.ThrowIfNullFast();
            runtimeChangeController.ThrowIfNullFast();

            _localizedRules = localizedRules;
            _localizationService = localizationService;
            _runtime = runtime;
            _vdeHelper = vdeHelper;
            _modelErrorRegister = modelErrorRegister;
            _modelHelper = modelHelper;
            _switchLimitAttributeId = modelHelper.GetAttributeId(FireModelDefinitions.DetectionPointsSwitchLimitAttribute);
            _namedProductsAttributeId = modelHelper.GetAttributeId("NamedProducts");
            _extinguishingAreasDeviceAttributeId = modelHelper.GetAttributeId(FireModelDefinitions.ExtinguishingAreasDeviceAttribute);
            _maxDevicesExtinguishingAreasAttributeId = modelHelper.GetAttributeId(FireModelDefinitions.MaxDevicesExtinguishingAreasAttribute);
            _modulesToPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.LineModulesToPanel);
            _loopElementsToLoopId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.LoopElementsToLoop);
            _panelToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);

            // If no defaults entry has this name, the norm stays disabled. If one exists, its
            // value is cast to bool, so any non-bool value throws here.
            var redundantNormDefinition = defaults.FirstOrDefault(d => d.Metadata.Name == "RedundancyAccordingToEN54");
            _enableRedundancyNorm = redundantNormDefinition != null && (bool) redundantNormDefinition.Value.Value;

            // Property subscriptions. "Count" changes reach PropertyChanged too, where they fall
            // through to the switch-limit and extinguishing-area checks.
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.SumDetectorsCallPointsProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.ExtinguishingSystemProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.RedundantPanelProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.LargeSupervisionAreaProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.TransmissionUnitProperty, this);
            runtimeChangeController.SubscribePropertyChanged("ProjectCountry", this);
            runtimeChangeController.SubscribePropertyChanged("Count", this);

            // Connection subscriptions: module-to-panel, loop-element-to-loop, and panel-to-system
            // changes all arrive in ConnectionChanged.
            runtimeChangeController.SubscribeConnectionChanged(_modulesToPanelId, this);
            runtimeChangeController.SubscribeConnectionChanged(_loopElementsToLoopId, this);
            runtimeChangeController.SubscribeConnectionChanged(_panelToSystemId, this);
        }

        /// <summary>
        /// Calculate script; will run only when affected by a context change or when an object was changed that is part of the pipeline.
        /// </summary>
        /// <param name="node">Current node.</param>
        /// <param name="context">The search context with information about modes.</param>
        public void Calculate(Node node, SearchContext context)
        {
            context.ThrowIfNullFast();
            node.ThrowIfNullFast();

            // When the norm is enabled and the product defines a switch limit, that limit is
            // copied to the node as its maximum, so the node property follows the product data.
            if (_enableRedundancyNorm && node.ProductInfo.Attributes.TryGet(_switchLimitAttributeId, out int maxCallPointsAttribute))
            {
                node.PropertyBag.SetProperty(FireModelDefinitions.MaxDetectorsCallPointsProperty, maxCallPointsAttribute);
            }

            // The must-add error is cleared first, so it stays visible only if this run registers
            // it again.
            ClearError(node);
            var hasRedundancyConfigured = PanelRedundancyHelper.IsRedundant(node);
            var needsRedundancy = NeedsRedundancy(node);

            // Four cases. Needed and configured: only the can-remove info is dropped. Needed only:
            // switch automatically or show an error. Configured only: offer removal if it was
            // automatic. Neither: reset the manual flag, so a later need can add redundancy
            // automatically again.
            if (needsRedundancy && hasRedundancyConfigured)
            {
                ClearInfoCanRemoveRedundancy(node);
            }
            else if (needsRedundancy)
            {
                if (CanMakeRedundantAutomatically(node, out string message))
                {
                    MakeRedundant(node, message);
                }
                else
                {
                    ShowErrorNeedsRedundancy(node, message);
                }
            }
            else if (hasRedundancyConfigured)
            {
                if (CanRemoveRedundancy(node, out string message))
                {
                    ShowInfoCanRemoveRedundancy(node, message);
                }
            }
            else
            {
                node.PropertyBag.SetProperty("RedundancyManuallyRemoved", false);
            }

            // The stored old sum is consumed here, so the next limit crossing is judged against
            // values recorded after this run.
            _callPointsOldValues.Remove(node);
        }

        /// <summary>
        /// Connection changed event.
        /// </summary>
        /// <param name="change">Connection change object.</param>
        /// <param name="context">Search context.</param>
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            change.ThrowIfNullFast();
            // Panel-to-system changes are handled apart from module and loop changes: only a
            // disconnect queues the transmission panel, while a connect is ignored.
            if (change.Interface.Id == _panelToSystemId)
            {
                if (change.Connect == false)
                {
                    AddPanelWithTransmissionToPipeline();
                }

                return;
            }

            var modifiedNode = change.Node;
            // On connect the parent is looked up through the model; on disconnect the change's
            // remote node is used as the parent instead.
            var parentNode = change.Connect ? _modelHelper.GetParent(modifiedNode) : change.RemoteNode;
            CheckExtinguishingAreas(change.Node, parentNode);
            // The parent is also queued when the node's loop connection holds any node flagged as
            // an extinguishing system.
            if (modifiedNode.Connections.TryGetValue(_loopElementsToLoopId, out var connection)
                && connection.Nodes.Any(n => n.PropertyBag.GetProperty<bool>(FireModelDefinitions.ExtinguishingSystemProperty)))
            {
                _runtime.AddToPipeline(this, parentNode);
            }
        }

        /// <summary>
        /// Property Changed event.
        /// </summary>
        /// <param name="change">Property change object.</param>
        /// <param name="context">Search context.</param>
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            context.ThrowIfNullFast();
            change.ThrowIfNullFast();

            if (change.PropertyId == FireModelDefinitions.RedundantPanelProperty)
            {
                // While loading, the new value is not treated as an edit, so the flags and info
                // entries are left as they are.
                if (!context.Loading)
                {
                    var needsRedundancy = NeedsRedundancy(change.Node);
                    // `needsRemoveRedundancy` is true when the new value counts as redundant. If
                    // the panel needs redundancy but is set to a non-redundant value, the removal
                    // is remembered so that Calculate reports an error instead of switching back.
                    var needsRemoveRedundancy = PanelRedundancyHelper.IsRedundant((string)change.NewValue.ToString());
                    if (needsRedundancy && !needsRemoveRedundancy)
                    {
                        change.Node.PropertyBag.SetProperty("RedundancyManuallyRemoved", true);
                    }
                    else
                    {
                        change.Node.PropertyBag.SetProperty("RedundancyManuallyRemoved", false);
                    }

                    // Any explicit change to the setting makes it no longer automatic, and both
                    // info entries become outdated.
                    change.Node.PropertyBag.SetProperty(FireModelDefinitions.AutomaticRedundantPanelProperty, false);
                    _modelErrorRegister.Unregister(change.Node, InfoCanRemoveRedundancy);
                    _modelErrorRegister.Unregister(change.Node, InfoRedundancyAdded);
                }

                if (TransmissionRuleApplies())
                {
                    AddPanelWithTransmissionToPipeline();
                }
            }
            else if (change.PropertyId == "ProjectCountry")
            {
                // The rule is checked for the old and the new country. The transmission panel is
                // queued only when validity flips, for example from false to true; a change
                // between two countries with the same result queues nothing.
                var valueBeforeTransmission = _localizedRules.IsValid(
                    "Vde0833_Transmission",
                    (string)change.OldValue);

                var valueAfterTransmission = _localizedRules.IsValid(
                    "Vde0833_Transmission",
                    (string)change.NewValue);

                if (valueBeforeTransmission != valueAfterTransmission)
                {
                    AddPanelWithTransmissionToPipeline();
                }

                var valueBeforeExtinguishing = _localizedRules.IsValid(
                    "Vde0833_Extinguishing",
                    (string)change.OldValue);
                var valueAfterExtinguishing = _localizedRules.IsValid(
                    "Vde0833_Extinguishing",
                    (string)change.NewValue);

                // A flip of the extinguishing rule can affect any panel, so every panel is queued,
                // not just the transmission panel.
                if (valueBeforeExtinguishing != valueAfterExtinguishing)
                {
                    foreach (var panel in _vdeHelper.AllPanels())
                    {
                        _runtime.AddToPipeline(this, panel);
                    }
                }
            }
            else if (change.PropertyId == FireModelDefinitions.LargeSupervisionAreaProperty || change.PropertyId == FireModelDefinitions.TransmissionUnitProperty)
            {
                AddPanelWithTransmissionToPipeline();
            }

            // The rest applies only to nodes whose product defines a switch limit.
            if (change.Node.ProductInfo.Attributes.TryGet(_switchLimitAttributeId, out int maxCallPointsAttribute))
            {
                if (change.Node == _runtime.Root
                    && change.PropertyId == FireModelDefinitions.SumDetectorsCallPointsProperty)
                {
                    // On the root only a crossing matters. With a limit of 512, a change from 500
                    // to 520 flips the result and queues the transmission panel; a change from 520
                    // to 530 does not.
                    var oldRedundantNeeded = (int) change.OldValue > maxCallPointsAttribute;
                    var newRedundantNeeded = (int) change.NewValue > maxCallPointsAttribute;
                    if (oldRedundantNeeded != newRedundantNeeded)
                    {
                        AddPanelWithTransmissionToPipeline();
                    }
                }
                else if (change.Node != _runtime.Root)
                {
                    // A non-root node is always queued, and for a call-point change its pre-change
                    // sum is recorded once per round for the EN54-2 check.
                    _runtime.AddToPipeline(this, change.Node);
                    if (change.PropertyId == FireModelDefinitions.SumDetectorsCallPointsProperty
                        && _callPointsOldValues.ContainsKey(change.Node) == false)
                    {
                        _callPointsOldValues.Add(change.Node, (int) change.OldValue);
                    }
                }
            }

            // Extinguishing-area checks need a parent; a node without one, such as the root, is
            // skipped.
            var parent = _modelHelper.GetParent(change.Node);
            if (parent != null)
            {
                CheckExtinguishingAreas(change.Node, parent);
            }
        }

        /// <summary>
        /// The device's extinguishing-area attribute picks which ancestor to queue: the parent for
        /// Loop, the grandparent for LayerOne, and nothing for any other value or when the
        /// attribute is missing.
        /// </summary>
        private void CheckExtinguishingAreas(Node node, Node parent)
        {
            if (node.ProductInfo.Attributes.TryGet(
                    _extinguishingAreasDeviceAttributeId,
                    out int extinguishingAreas))
            {
                switch (extinguishingAreas)
                {
                    case (int) ExtinguishingAreas.Loop:
                        _runtime.AddToPipeline(this, parent);
                        break;
                    case (int) ExtinguishingAreas.LayerOne:
                        var grandParent = _modelHelper.GetParent(parent);
                        if (grandParent != null)
                        {
                            _runtime.AddToPipeline(this, grandParent);
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The helper can return null when there is no such panel; then nothing is queued.
        /// </summary>
        private void AddPanelWithTransmissionToPipeline()
        {
            var panel = _vdeHelper.PanelWithTransmissionDevices();
            if (panel != null)
            {
                _runtime.AddToPipeline(this, panel);
            }
        }

        private bool RuleApplies(string rule)
        {
            return _localizedRules.IsValid(rule);
        }

        /// <summary>
        /// The checks run in the same order as in CanMakeRedundantAutomatically, and the first one
        /// that matches returns true. A false result means none of the four norms applies.
        /// </summary>
        private bool NeedsRedundancy(Node node)
        {
            // En54-2 norm
            if (_enableRedundancyNorm
                && node.ProductInfo.Attributes.TryGet(_switchLimitAttributeId, out int maxCallPointsAttribute)
                && node.PropertyBag.GetProperty<int>(FireModelDefinitions.SumDetectorsCallPointsProperty) > maxCallPointsAttribute)
            {
                return true;
            }

            // Vde0833 Redundant transmission norm
            if (TransmissionRuleApplies() && IsPanelWithTransmissionDevices(node))
            {
                if (_vdeHelper.HasRedundantPanel(node))
                {
                    return true;
                }

                // The system-wide limit and call-point sum are read from the root, not from the
                // panel itself.
                if (_runtime.Root.ProductInfo.Attributes.TryGet(_switchLimitAttributeId, out int totalMaxCallPoints)
                    && _runtime.Root.PropertyBag.GetProperty<int>(FireModelDefinitions.SumDetectorsCallPointsProperty) > totalMaxCallPoints)
                {
                    return true;
                }
            }

            // Vde0833 Supervision norm
            if (RuleApplies("Vde0833_Supervision")
                && IsPanelWithTransmissionDevices(node)
                && _runtime.Root.PropertyBag.GetProperty<bool>(FireModelDefinitions.LargeSupervisionAreaProperty))
            {
                return true;
            }

            //Vde0833 Extinguishing norm
            if (RuleApplies("Vde0833_Extinguishing") && IsGreaterThanDefinedExtinguishingAreas(node))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Two counts are compared with the same maximum, and reaching the maximum already counts.
        /// With a maximum of 2: one extinguishing module does not trigger, but loop elements with
        /// Count 1 and 1 sum to 2 and do.
        /// </summary>
        private bool IsGreaterThanDefinedExtinguishingAreas(Node node)
        {
            if (node.Connections.TryGetValue(_modulesToPanelId, out var moduleConnection)
                && node.ProductInfo.Attributes.TryGet(_maxDevicesExtinguishingAreasAttributeId, out int maxLaOrLoops))
            {
                if (moduleConnection.Nodes.Count(n => n.PropertyBag.GetProperty<bool>(FireModelDefinitions.ExtinguishingSystemProperty))
                    >= maxLaOrLoops)
                {
                    return true;
                }

                var numberOfDevices = 0;
                // Devices are counted by their Count property, so a single element with Count 3
                // contributes 3.
                moduleConnection.Nodes.ForEach(n =>
                {
                    if (n.Connections.TryGetValue(_loopElementsToLoopId, out var loopConnection))
                    {
                        numberOfDevices += loopConnection.Nodes
                            .Where(e => e.PropertyBag.GetProperty<bool>(FireModelDefinitions.ExtinguishingSystemProperty))
                            .Sum(e => e.Count);
                    }
                });

                if (numberOfDevices >= maxLaOrLoops)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The checks are chained with short-circuit `||`, so the first that allows automatic
        /// redundancy stops the chain. A check that does not apply leaves the message untouched, so
        /// the message returned comes from the last applicable check.
        /// </summary>
        private bool CanMakeRedundantAutomatically(Node panel, out string errorMessage)
        {
            errorMessage = string.Empty;
            var panelName = panel.PropertyBag.GetProperty<string>("GivenName");
            return RedundantByNormEN54_2(panel, panelName, ref errorMessage)
                || RedundantByNormVde0833Transmission(panel, panelName, ref errorMessage)
                || RedundantByNormVde0833Supervision(panel, panelName, ref errorMessage)
                || RedundantByNormVde0833Extinguishing(panel, panelName, ref errorMessage);
        }

        /// <summary>
        /// Automatic switching needs an actual crossing in this round. With a limit of 512 and a
        /// stored old value of 500, a sum of 520 switches automatically. With no stored value, for
        /// example when already over the limit, or after a manual removal, only the must-add error
        /// message is produced.
        /// </summary>
        private bool RedundantByNormEN54_2(Node panel, string panelName, ref string errorMessage)
        {
            var canMakeRedundantAutomatically = false;

            if (_enableRedundancyNorm
                && panel.ProductInfo.Attributes.TryGet(_switchLimitAttributeId, out int maxCallPoints))
            {
                var sumDetectorsCallPoints = panel.PropertyBag.GetProperty<int>(FireModelDefinitions.SumDetectorsCallPointsProperty);
                var removedRedundancyManually = panel.PropertyBag.GetProperty<bool>("RedundancyManuallyRemoved");

                if (sumDetectorsCallPoints > maxCallPoints
                    && removedRedundancyManually == false
                    && _callPointsOldValues.TryGetValue(panel, out var value)
                    && value <= maxCallPoints)
                {
                    errorMessage = string.Format(
                        TextResources.Resources.SwitchToRedundantPanel,
                        panelName,
                        maxCallPoints,
                        FireModelDefinitions.En542NormName);
                    canMakeRedundantAutomatically = true;
                }
                else if (sumDetectorsCallPoints > maxCallPoints)
                {
                    errorMessage = string.Format(
                        TextResources.Resources.RedundantControllerMustBeAddedError,
                        panelName,
                        maxCallPoints,
                        FireModelDefinitions.En542NormName);
                }
            }

            return canMakeRedundantAutomatically;
        }

        private bool RedundantByNormVde0833Transmission(
            Node panel,
            string panelName,
            ref string errorMessage)
        {
            var canMakeRedundantAutomatically = false;

            if (TransmissionRuleApplies() && IsPanelWithTransmissionDevices(panel))
            {
                var redundancyManuallyRemoved = panel.PropertyBag.GetProperty<bool>("RedundancyManuallyRemoved");

                // A redundant panel found by the helper takes priority; the method returns here
                // whether or not redundancy was removed manually.
                if (_vdeHelper.HasRedundantPanel(panel))
                {
                    if (redundancyManuallyRemoved == false)
                    {
                        errorMessage = string.Format(
                            TextResources.Resources.RedundantPanelControllerAdded,
                            panelName,
                            FireModelDefinitions.Vde0833NormName);
                        canMakeRedundantAutomatically = true;
                    }
                    else
                    {
                        errorMessage = string.Format(
                            TextResources.Resources.RedundantPanelControllerMustBeAdded,
                            panelName,
                            FireModelDefinitions.Vde0833NormName);
                    }

                    return canMakeRedundantAutomatically;
                }

                // Otherwise, exceeding the whole system's limit is reported under the system name
                // rather than the panel name.
                if (_runtime.Root.ProductInfo.Attributes.TryGet(_switchLimitAttributeId, out int maxCallPoints)
                    && _runtime.Root.PropertyBag.GetProperty<int>(FireModelDefinitions.SumDetectorsCallPointsProperty) > maxCallPoints)
                {
                    var systemName = SystemName();

                    if (redundancyManuallyRemoved == false)
                    {
                        errorMessage = string.Format(
                            TextResources.Resources.SwitchToRedundantPanel,
                            systemName,
                            maxCallPoints,
                            FireModelDefinitions.Vde0833NormName);
                        canMakeRedundantAutomatically = true;
                    }
                    else
                    {
                        errorMessage = string.Format(
                            TextResources.Resources.RedundantControllerMustBeAddedError,
                            systemName,
                            maxCallPoints,
                            FireModelDefinitions.Vde0833NormName);
                        // This returns false straight away; falling through would give the same
                        // result.
                        return canMakeRedundantAutomatically;
                    }
                }
            }

            return canMakeRedundantAutomatically;
        }

        /// <summary>
        /// The root's named-products value is translated through the localization service; without
        /// that attribute the literal "System" is used.
        /// </summary>
        private string SystemName()
        {
            return _runtime.Root.ProductInfo.Attributes.TryGet(
                    _namedProductsAttributeId,
                    out string systemName)
                ? _localizationService[systemName]
                : "System";
        }

        /// <summary>
        /// Applies only to the transmission panel when the root marks a large supervision area.
        /// Automatic switching is allowed unless redundancy was removed manually.
        /// </summary>
        private bool RedundantByNormVde0833Supervision(
            Node panel,
            string panelName,
            ref string errorMessage)
        {
            var canMakeRedundantAutomatically = false;

            if (RuleApplies("Vde0833_Supervision")
                && IsPanelWithTransmissionDevices(panel)
                && _runtime.Root.PropertyBag.GetProperty<bool>(FireModelDefinitions.LargeSupervisionAreaProperty))
            {
                var removedRedundancyManually = panel.PropertyBag.GetProperty<bool>("RedundancyManuallyRemoved");
                if (removedRedundancyManually == false)
                {
                    errorMessage = string.Format(
                        TextResources.Resources.RedundantPanelControllerAdded,
                        panelName,
                        FireModelDefinitions.Vde0833NormName);
                    canMakeRedundantAutomatically = true;
                    return canMakeRedundantAutomatically;
                }

                errorMessage = string.Format(
                    TextResources.Resources.RedundantControllerMustBeAddedVDE0833Supervision,
                    panelName,
                    FireModelDefinitions.Vde0833NormName);
            }

            return canMakeRedundantAutomatically;
        }

        /// <summary>
        /// Uses the same manual-removal rule as the supervision check, but the trigger is the
        /// extinguishing-area threshold.
        /// </summary>
        private bool RedundantByNormVde0833Extinguishing(
            Node panel,
            string panelName,
            ref string errorMessage)
        {
            var canMakeRedundantAutomatically = false;

            if (RuleApplies("Vde0833_Extinguishing")
                && IsGreaterThanDefinedExtinguishingAreas(panel))
            {
                var removedRedundancyManually = panel.PropertyBag.GetProperty<bool>("RedundancyManuallyRemoved");
                if (removedRedundancyManually == false)
                {
                    errorMessage = string.Format(
                        TextResources.Resources.SwitchToRedundantPanelExtinguishing,
                        panelName,
                        FireModelDefinitions.Vde0833NormName);
                    canMakeRedundantAutomatically = true;
                    return canMakeRedundantAutomatically;
                }

                errorMessage = string.Format(
                    TextResources.Resources.RedundantPanelControllerMustBeAdded,
                    panelName,
                    FireModelDefinitions.Vde0833NormName);
            }

            return canMakeRedundantAutomatically;
        }

        /// <summary>
        /// Sets the redundant value, marks it as automatic so that CanRemoveRedundancy can later
        /// offer removal, and registers an info entry that is not bound to a property.
        /// </summary>
        private void MakeRedundant(Node node, string message)
        {
            node.PropertyBag.SetProperty(
                FireModelDefinitions.RedundantPanelProperty,
                FireModelDefinitions.RedundancyViaPanelValue);
            node.PropertyBag.SetProperty(
                FireModelDefinitions.AutomaticRedundantPanelProperty,
                true);
            _modelErrorRegister.Register(
                node,
                null,
                InfoRedundancyAdded,
                message,
                ErrorTypes.General | ErrorTypes.Warning);
        }

        /// <summary>
        /// Unlike the info entries, the error is bound to the redundant-panel property and typed as
        /// input.
        /// </summary>
        private void ShowErrorNeedsRedundancy(Node node, string message)
        {
            _modelErrorRegister.Register(
                node,
                FireModelDefinitions.RedundantPanelProperty,
                ErrorMustAddRedundancy,
                message,
                ErrorTypes.General | ErrorTypes.Input);
        }

        /// <summary>
        /// The message is built even when false is returned. Removal is offered only when the
        /// redundancy was set automatically and is still configured, which is why PropertyChanged
        /// clears the automatic flag after explicit changes.
        /// </summary>
        private bool CanRemoveRedundancy(Node node, out string errorMessage)
        {
            var panelName = node.PropertyBag.GetProperty<string>("GivenName");
            errorMessage = string.Format(
                TextResources.Resources.RedundantPanelControllerCanBeRemoved,
                panelName);

            var canRemove = node.PropertyBag.GetProperty<bool>(FireModelDefinitions.AutomaticRedundantPanelProperty)
                            && PanelRedundancyHelper.IsRedundant(node);

            return canRemove;
        }

        /// <summary>
        /// Both entries are unregistered first, so the added-info is replaced by the can-remove
        /// info and the same key is never registered twice on the node.
        /// </summary>
        private void ShowInfoCanRemoveRedundancy(Node node, string message)
        {
            _modelErrorRegister.Unregister(
                node,
                InfoRedundancyAdded);

            _modelErrorRegister.Unregister(
                node,
                InfoCanRemoveRedundancy);

            _modelErrorRegister.Register(
                node,
                null,
                InfoCanRemoveRedundancy,
                message,
                ErrorTypes.General | ErrorTypes.Warning);
        }

        private void ClearInfoCanRemoveRedundancy(Node node)
        {
            _modelErrorRegister.Unregister(
                node,
                InfoCanRemoveRedundancy);
        }

        private void ClearError(Node node)
        {
            _modelErrorRegister.Unregister(
                node,
                ErrorMustAddRedundancy);
        }

        /// <summary>
        /// The transmission rule must be valid and the root must have a transmission unit; both are
        /// read each time, so country or root changes take effect immediately.
        /// </summary>
        private bool TransmissionRuleApplies()
        {
            return RuleApplies("Vde0833_Transmission")
                   && _runtime.Root.PropertyBag.GetProperty<bool>(FireModelDefinitions.TransmissionUnitProperty);
        }

        /// <summary>
        /// Only the single panel returned by the helper qualifies; when the helper returns null, no
        /// non-null panel matches.
        /// </summary>
        private bool IsPanelWithTransmissionDevices(Node panel)
        {
            var panelWithTransmissionDevices = _vdeHelper.PanelWithTransmissionDevices();
            return panel == panelWithTransmissionDevices;
        }
    }
}
