/*
 * Keeps the transmission devices required by the "Vde0833_Transmission" localized rule in step
 * with the project. When the rule applies, it adds an Eno device (catalog attribute value 1) to
 * the panel chosen by Vde0833Helper. If a panel is redundant, it also adds an Rml device
 * (attribute value 2). It reports each action as an information or error entry in the model error
 * register. The property and connection callbacks only adjust flags and queue the root node into
 * the pipeline, and Calculate later does the real work. Manual removal of each device is stored as
 * a bool on the root node, so the handler reports a missing device instead of adding it again. Two
 * fields carry state between Calculate runs: whether the rule applied last time, and whether a
 * panel was recently added.
 */
using System;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using FireTextResources = Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class TransmissionDeviceHandler : IRuntimeService, IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver,
        IPipelineCalculator
    {
        public TransmissionDeviceHandler(IModelErrorRegister modelErrorRegister, IModelHelper modelHelper,
            IRuntimeChangeController runtimeChangeController, ILocalizedRules localizedRules,
            IProductNameHander productNameHandler, IRuntime runtime, IRuntimeHelper runtimeHelper, Vde0833Helper vdeHelper)
        {
            ArgumentChecker.ThrowIfNullFast(modelErrorRegister);
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

            _modelErrorRegister = modelErrorRegister;
            _localizedRules = localizedRules;
            _productNameHandler = productNameHandler;
            _runtime = runtime;
            _runtimeHelper = runtimeHelper;
            _vdeHelper = vdeHelper;

            _ruleAppliedPreviously = false;

            // Device connects and disconnects on the line-module interface reach
            // ConnectionChanged. The panel-to-system id is also kept because
            // PanelConnectionChanged compares against it to tell panel changes from device
            // changes.
            var panelWithDevicesInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.LineModulesToPanel);
            runtimeChangeController.SubscribeConnectionChanged(panelWithDevicesInterfaceId, this);

            _panelToSystemInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
            runtimeChangeController.SubscribeConnectionChanged(_panelToSystemInterfaceId, this);

            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.RedundantPanelProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.TransmissionUnitProperty, this);
            // The country property is subscribed by a literal name, and ProjectCountryChanged
            // checks the same literal.
            runtimeChangeController.SubscribePropertyChanged("ProjectCountry", this);

            var transmissionDevice = modelHelper.GetAttributeId(FireModelDefinitions.Vde0833DeviceAttribute);
            // The Eno and Rml products are the first catalog products whose Vde0833 device
            // attribute is 1 or 2. First throws InvalidOperationException when no product matches,
            // so construction fails if either product is absent from the catalog.
            _enoProduct = modelHelper.AllProducts.First(p => p.Attributes.TryGet(transmissionDevice, out int attribute) && attribute == 1);
            _rmlProduct = modelHelper.AllProducts.First(p => p.Attributes.TryGet(transmissionDevice, out int attribute) && attribute == 2);
        }

        public void Calculate(Node node, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(context);

            // Must-be-added errors are cleared on every pass and come back only if the rule branch
            // registers them again. They therefore disappear once the rule stops applying or the
            // device is present.
            UnregisterErrorOnAllPanels(ErrorEnoMustBeAdded);
            UnregisterErrorOnAllPanels(ErrorRmlMustBeAdded);

            if (LocalizedRuleApplies())
            {
                CalculateWithRuleApplying(context);
                return;
            }

            CalculateWithRuleNotApplying();
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            ArgumentChecker.ThrowIfNullFast(context);

            // While loading, the stored manual-removal flags are left as they are and only the
            // pipeline is scheduled.
            if (!context.Loading)
            {
                // A relevant country change or any transmission-unit change resets both
                // manual-removal flags, so the next calculation adds the devices instead of
                // reporting them missing. Setting _panelRecentlyAdded makes that calculation
                // reconsider the location hint.
                if (ProjectCountryChanged(change) || TransmissionUnitChanged(change))
                {
                    SetEnoManuallyRemoved(false);
                    SetRmlManuallyRemoved(false);
                    
                    if (LocalizedRuleApplies())
                    {
                        _panelRecentlyAdded = true;
                    }
                }
                else if (PanelChangedToRedundant(change))
                {
                    // Becoming redundant is what makes an Rml needed, so only the Rml flag is
                    // reset here.
                    SetRmlManuallyRemoved(false);
                }
            }

            // Scheduling happens for every change, including changes made during loading.
            AddRootToPipeline();
        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            ArgumentChecker.ThrowIfNullFast(context);

            // The first matching branch wins. A panel change is recognised by its interface, while
            // Eno and Rml changes are recognised by the type of the connected node.
            if (PanelConnectionChanged(change))
            {
                if (change.Connect)
                {
                    _panelRecentlyAdded = true;
                }
                else
                {
                    // The Eno location hint only makes sense with several panels, so it is dropped
                    // once fewer than two panels remain.
                    UnregisterEnoLocationInfoIfSinglePanel();
                }
            }
            else if (EnoConnectionChanged(change))
            {
                // Disconnecting the last Eno in the project marks it as removed by hand. Any other
                // Eno connection change, including a connect, sets the flag back to false.
                var enoManuallyRemoved = LastEnoIsRemoved(change);
                SetEnoManuallyRemoved(enoManuallyRemoved);
            }
            else if (RmlConnectionChanged(change))
            {
                // An Rml disconnect counts as a manual removal when no panel still has both an Eno
                // and an Rml. In that case the can-be-removed infos are cleared as well.
                var rmlManuallyRemoved = RequiredRmlIsRemoved(change);
                SetRmlManuallyRemoved(rmlManuallyRemoved);
                
                if (rmlManuallyRemoved)
                {
                    UnregisterAllRmlCanBeRemovedErrors();
                }
            }

            AddRootToPipeline();
        }

        private void CalculateWithRuleApplying(SearchContext context)
        {
            var panelWithTransmissionDevices = _vdeHelper.PanelWithTransmissionDevices();
            // Without a target panel nothing is done, and _ruleAppliedPreviously keeps its old
            // value.
            if (panelWithTransmissionDevices == null)
            {
                return;
            }

            // Eno is handled before Rml because RmlIsNeeded looks for an Eno on the panel, so this
            // order lets it see the outcome of the Eno step.
            ProcessEnoDevice(panelWithTransmissionDevices, context);
            ProcessRmlDevice(panelWithTransmissionDevices, context);

            // Runs last because it checks for an Eno on the panel after any addition.
            ProcessEnoLocationInfo(panelWithTransmissionDevices);

            _ruleAppliedPreviously = true;
        }

        private void CalculateWithRuleNotApplying()
        {
            // Added and location infos are meaningless while the rule is off, so they are cleared
            // on every such pass.
            UnregisterErrorOnAllPanels(InfoEnoAdded);
            UnregisterErrorOnAllPanels(InfoRmlAdded);
            UnregisterErrorOnAllPanels(InfoCheckEnoLocation);

            // Can-be-removed infos are registered only on the first pass after the rule stops
            // applying. Resetting the flag at the end keeps later passes from registering them
            // again.
            if (!_ruleAppliedPreviously)
            {
                return;
            }

            // Device types 1 and 2 are the same attribute values the constructor used to pick the
            // Eno and Rml products.
            if (_vdeHelper.LocateDevice(_runtime.Root, 1, out var enoPanel, out var eno))
            {
                RegisterProductCanBeRemovedError(enoPanel, eno, InfoEnoCanBeRemoved);
            }

            if (_vdeHelper.LocateDevice(_runtime.Root, 2, out var rmlPanel, out var rml))
            {
                RegisterProductCanBeRemovedError(rmlPanel, rml, InfoRmlCanBeRemoved);
            }

            _ruleAppliedPreviously = false;
        }

        private void ProcessEnoDevice(Node panel, SearchContext context)
        {
            // Eno devices are counted under the whole root, so an Eno on any panel satisfies the
            // rule.
            var devicesWithTypeEno = _vdeHelper.GetDevicesWithType(_runtime.Root, 1);
            if (devicesWithTypeEno.Count == 0)
            {
                // If the user removed the Eno, an error is placed on the panel instead of
                // re-adding the device. The added info is cleared so both messages don't show
                // together.
                if (EnoIsManuallyRemoved())
                {
                    UnregisterErrorOnAllPanels(InfoEnoAdded);
                    
                    RegisterProductMustBeAddedError(panel, _enoProduct, ErrorEnoMustBeAdded);
                }
                else {
                    var addedNode = AddNewEno(panel, context);
                    RegisterProductAddedInfo(panel, addedNode, InfoEnoAdded);
                }
            }

            // Eno devices that already existed lose their can-be-removed info, since the rule
            // applies again. The list was taken before any addition.
            devicesWithTypeEno.ForEach(p => _modelErrorRegister.Unregister(p, InfoEnoCanBeRemoved));
        }

        private void ProcessRmlDevice(Node panel, SearchContext context)
        {
            // Can-be-removed infos on every Rml are cleared first. The else branch re-registers
            // one only for this panel if it is still removable.
            _vdeHelper.GetDevicesWithType(_runtime.Root, 2).ForEach(p =>
                _modelErrorRegister.Unregister(p, InfoRmlCanBeRemoved));
            
            if (RmlIsNeeded(panel))
            {
                if (RmlIsManuallyRemoved())
                {
                    UnregisterErrorOnAllPanels(InfoRmlAdded);
                    
                    RegisterProductMustBeAddedError(panel, _rmlProduct, ErrorRmlMustBeAdded);
                }
                else {
                    var addedNode = AddNewRml(panel, context);
                    RegisterProductAddedInfo(panel, addedNode, InfoRmlAdded);
                }
            }
            else if (!context.Loading && RmlCanBeRemoved(panel))
            {
                var rml = _vdeHelper.GetDevicesWithType(panel, 2).First();
                RegisterProductCanBeRemovedError(panel, rml, InfoRmlCanBeRemoved);
                UnregisterErrorOnAllPanels(InfoRmlAdded);
            }
        }

        private Node AddNewRml(Node panel, SearchContext context)
        {
            var newNode = _runtimeHelper.CreateNewAndConnect(_rmlProduct, 1, null, panel, context);
            // Only the new Rml gets UsedOutputsProperty set to 1; AddNewEno sets no property.
            newNode.PropertyBag.SetProperty(FireModelDefinitions.UsedOutputsProperty, 1);

            return newNode;
        }

        private Node AddNewEno(Node panel, SearchContext context)
        {
            var newNode = _runtimeHelper.CreateNewAndConnect(_enoProduct, 1, null, panel, context);

            return newNode;
        }

        private void ProcessEnoLocationInfo(Node panelWithEno)
        {
            // The flag is cleared whether or not the info is registered, so each trigger is
            // evaluated once. Example: with two panels and an Eno on the chosen panel, the info is
            // registered. With one panel, nothing is registered, but the flag is still cleared.
            if (_panelRecentlyAdded && panelWithEno != null)
            {
                var moreThanOnePanel = _vdeHelper.AllPanels().Count > 1;
                var deviceWithTypeEnoExist = _vdeHelper.GetDevicesWithType(panelWithEno, 1).Count > 0;

                if (moreThanOnePanel && deviceWithTypeEnoExist)
                {
                    RegisterEnoLocationInfo(panelWithEno);
                }

                _panelRecentlyAdded = false;
            }
        }

        private void SetEnoManuallyRemoved(bool value)
        {
            // The flags live in the root's property bag, not in handler fields, so they travel
            // with the model.
            _runtime.Root.PropertyBag.SetProperty(FireModelDefinitions.EnoManuallyRemoved, value);
        }

        private bool EnoIsManuallyRemoved()
        {
            return _runtime.Root.PropertyBag.GetProperty<bool>(FireModelDefinitions.EnoManuallyRemoved);
        }

        private void SetRmlManuallyRemoved(bool value)
        {
            _runtime.Root.PropertyBag.SetProperty(FireModelDefinitions.RmlManuallyRemoved, value);
        }

        private bool RmlIsManuallyRemoved()
        {
            return _runtime.Root.PropertyBag.GetProperty<bool>(FireModelDefinitions.RmlManuallyRemoved);
        }

        private bool PanelChangedToRedundant(RuntimeChangeProperty change)
        {
            // Only a change to redundant counts. Switching back is handled by RmlCanBeRemoved
            // during Calculate.
            return (change.PropertyId == FireModelDefinitions.RedundantPanelProperty) &&
                   PanelRedundancyHelper.IsRedundant(change.NewValue.ToString());
        }

        private bool ProjectCountryChanged(RuntimeChangeProperty change)
        {
            // True only when the rule's validity differs between the two countries. Example:
            // moving from a country where the rule is valid to one where it is not gives true,
            // while moving between two valid countries gives false and keeps the flags.
            return change.PropertyId == "ProjectCountry" &&
                   (_localizedRules.IsValid(RuleToUse, (string) change.NewValue) !=
                    _localizedRules.IsValid(RuleToUse, (string) change.OldValue));
        }

        private bool TransmissionUnitChanged(RuntimeChangeProperty change)
        {
            return change.PropertyId == FireModelDefinitions.TransmissionUnitProperty;
        }

        private bool RmlConnectionChanged(RuntimeChangeConnection change)
        {
            return _vdeHelper.IsDeviceWithType(change.Node, 2);
        }

        private bool EnoConnectionChanged(RuntimeChangeConnection change)
        {
            return _vdeHelper.IsDeviceWithType(change.Node, 1);
        }

        private bool PanelConnectionChanged(RuntimeChangeConnection change)
        {
            return change.Interface.Id == _panelToSystemInterfaceId;
        }

        private bool RequiredRmlIsRemoved(RuntimeChangeConnection change)
        {
            // Looks for any panel that holds both an Eno and an Rml. Example: disconnecting the
            // Rml from the only panel with an Eno leaves no such panel, so the result is true.
            var anyPanelWithEno = _vdeHelper.AllPanels().Where(p => _vdeHelper.GetDevicesWithType(p, 1).Count > 0)
                .Any(p => _vdeHelper.GetDevicesWithType(p, 2).Count > 0);

            return !change.Connect && !anyPanelWithEno;
        }

        private bool LastEnoIsRemoved(RuntimeChangeConnection change)
        {
            // True only for a disconnect that leaves zero Eno devices in the whole project.
            return !change.Connect && _vdeHelper.GetDevicesWithType(_runtime.Root, 1).Count == 0;
        }

        private bool RmlIsNeeded(Node panel)
        {
            // Redundancy is checked project-wide, while Eno and Rml presence are checked on this
            // panel only.
            var panelRedundant = _vdeHelper.HasRedundantPanel();
            var deviceWithTypeEnoExist = _vdeHelper.GetDevicesWithType(panel, 1).Count > 0;
            var deviceWithTypeRmlExist = _vdeHelper.GetDevicesWithType(panel, 2).Count > 0;

            return panelRedundant && deviceWithTypeEnoExist && !deviceWithTypeRmlExist;
        }

        private bool RmlCanBeRemoved(Node panel)
        {
            var panelRedundant = _vdeHelper.HasRedundantPanel();
            var deviceWithTypeRmlExist = _vdeHelper.GetDevicesWithType(panel, 2).Count > 0;
            
            return !panelRedundant && deviceWithTypeRmlExist;
        }

        private void AddRootToPipeline()
        {
            // Queues this calculator for the root node, and the pipeline then runs Calculate.
            _runtime.Root.RuntimeContext.Runtime.AddToPipeline(this, _runtime.Root);
        }

        private bool LocalizedRuleApplies()
        {
            // Both conditions are required: the rule must be valid for the current country, and
            // the root's transmission-unit property must be true.
            return _localizedRules.IsValid(RuleToUse) && _runtime.Root.PropertyBag.GetProperty<bool>(FireModelDefinitions.TransmissionUnitProperty);
        }

        private void RegisterProductAddedInfo(Node panel, Node addedNode, string errorId)
        {
            var panelGivenName = panel.PropertyBag.GetProperty<string>("GivenName");
            var productName = _productNameHandler.GetNameByAspects(addedNode,"Category", "Type");
            var message = string.Format(FireTextResources.Resources.ProductAddedNorm, panelGivenName, productName,
                FireModelDefinitions.Vde0833NormName);

            _modelErrorRegister.Register(panel, propertyId: null,
                sourceId: errorId,
                message: message,
                type: ErrorTypes.Information | ErrorTypes.Location | ErrorTypes.ForceDisplay);
        }

        private void RegisterProductCanBeRemovedError(Node panel, Node product, string errorId)
        {
            var panelGivenName = panel.PropertyBag.GetProperty<string>("GivenName");
            var productName = _productNameHandler.GetNameByAspects(product,"Category", "Type");
            var message = string.Format(FireTextResources.Resources.ProductCanBeRemovedNorm, panelGivenName, productName,
                FireModelDefinitions.Vde0833NormName);

            // The info is attached to the device node rather than the panel, which is why it is
            // unregistered device by device.
            _modelErrorRegister.Register(product, propertyId: null,
                sourceId: errorId,
                message: message,
                type: ErrorTypes.Information | ErrorTypes.Location | ErrorTypes.ForceDisplay);
        }
        
        private void RegisterProductMustBeAddedError(Node panel, ProductInfo productToBeAdded, string errorId)
        {
            var panelGivenName = panel.PropertyBag.GetProperty<string>("GivenName");
            var productName = _productNameHandler.GetNameByAspects(productToBeAdded,"Category", "Type");
            var message = string.Format(FireTextResources.Resources.ProductMustBeAddedNorm, panelGivenName, productName,
                FireModelDefinitions.Vde0833NormName);

            // Registered as an error on the panel because no device node exists yet. The product
            // name comes from the catalog ProductInfo.
            _modelErrorRegister.Register(panel, propertyId: null,
                sourceId: errorId,
                message: message,
                type: ErrorTypes.Error | ErrorTypes.Location);
        }

        private void RegisterEnoLocationInfo(Node panel)
        {
            var panelGivenName = panel.PropertyBag.GetProperty<string>("GivenName");
            // Names the product by "Type" only, and passes arguments in the order product, norm,
            // panel, unlike the other messages.
            var productName = _productNameHandler.GetNameByAspects(_enoProduct, "Type");
            var message = string.Format(FireTextResources.Resources.CheckLocationOfEno, productName,
                FireModelDefinitions.Vde0833NormName, panelGivenName);

            _modelErrorRegister.Register(panel, propertyId: null,
                sourceId: InfoCheckEnoLocation,
                message: message,
                type: ErrorTypes.Information | ErrorTypes.Location | ErrorTypes.ForceDisplay);
        }

        private void UnregisterAllRmlCanBeRemovedErrors()
        {
            _vdeHelper.GetDevicesWithType(_runtime.Root, 2).ForEach(p =>
                _modelErrorRegister.Unregister(p, InfoRmlCanBeRemoved));
        }

        private void UnregisterEnoLocationInfoIfSinglePanel()
        {
            if (_vdeHelper.AllPanels().Count < 2)
            {
                UnregisterErrorOnAllPanels(InfoCheckEnoLocation);
            }
        }

        /// <summary>
        /// Reaches only the panels that AllPanels returns. Messages attached to device nodes need
        /// per-device unregistration.
        /// </summary>
        private void UnregisterErrorOnAllPanels(string errorId)
        {
            _vdeHelper.AllPanels().ForEach(panel => _modelErrorRegister.Unregister(panel, errorId));
        }
        
        /// <summary>
        /// Each source id below is used for both Register and Unregister, and the two must match
        /// for an entry to be removed.
        /// </summary>
        private const string RuleToUse = "Vde0833_Transmission";
        private const string InfoEnoAdded = "InfoEnoAdded";
        private const string InfoRmlAdded = "InfoRmlAdded";
        private const string InfoEnoCanBeRemoved = "InfoEnoCanBeRemoved";
        private const string InfoRmlCanBeRemoved = "InfoRmlCanBeRemoved";
        private const string ErrorEnoMustBeAdded = "ErrorEnoMustBeAdded";
        private const string ErrorRmlMustBeAdded = "ErrorRmlMustBeAdded";
        private const string InfoCheckEnoLocation = "InfoCheckEnoLocation";

        private readonly int _panelToSystemInterfaceId;
        private readonly IModelErrorRegister _modelErrorRegister;

        private readonly ILocalizedRules _localizedRules;
        private readonly IProductNameHander _productNameHandler;
        private readonly IRuntime _runtime;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly Vde0833Helper _vdeHelper;
        private readonly ProductInfo _enoProduct;
        private readonly ProductInfo _rmlProduct;

        /// <summary>
        /// Starts false, so can-be-removed infos appear only after the rule has applied at least
        /// once in this instance.
        /// </summary>
        private bool _ruleAppliedPreviously;
        /// <summary>
        /// Starts true, so the first calculation in which the rule applies considers the location
        /// hint.
        /// </summary>
        private bool _panelRecentlyAdded = true;
    }
}
