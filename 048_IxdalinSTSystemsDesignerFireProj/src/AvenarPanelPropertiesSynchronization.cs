/*
 * Keeps the premium license, individual control, premium license comment and panel language
 * properties of a panel node consistent with each other, with the panel type and with the system
 * firmware. The constructor subscribes to four property changes and to undo of property changes,
 * and the change controller then calls PropertyChanged and Undo. A panel type change re-evaluates
 * which properties are enabled. A firmware change re-evaluates every panel reached from the
 * changed node through the panel-to-system interface. A change to either license flag copies the
 * value to the other flag and updates the comment's read-only state.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// AvenarPanelPropertiesSynchronization for the properties: PremiumLicense and IndividualControl.
    /// </summary>
    internal class AvenarPanelPropertiesSynchronization : IRuntimeChangePropertyObserver, IRuntimeService, IRuntimeChangeUndoObserver
    {
        private readonly IPropertyService _propertyService;
        /// <summary>
        /// Interface id resolved once from its name; it is used to find the panels attached to the
        /// node whose firmware changed.
        /// </summary>
        private readonly int _panelToSystemId;

        public AvenarPanelPropertiesSynchronization(IModelHelper modelHelper, IRuntimeChangeController changeController, IPropertyService propertyService)
        {
            ArgumentChecker.ThrowIfNullFast(changeController);
            _propertyService = propertyService;

            changeController.SubscribePropertyChanged(FireModelDefinitions.PremiumLicenseProperty, this);
            changeController.SubscribePropertyChanged(FireModelDefinitions.IndividualControlProperty, this);
            changeController.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
            changeController.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionFpa, this);
            changeController.SubscribeUndo(typeof(RuntimeChangeProperty), this);
            _panelToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
        }

        /// <inheritdoc />
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            if (change.PropertyId == FireModelDefinitions.PanelTypeProperty)
            {
                // Only a switch from an FPA type to an Avenar type forces the premium license on;
                // a null old value skips this step.
                if (PanelHelper.IsAvenarPanel(change.NewValue.ToString()) && change.OldValue != null && PanelHelper.IsFpaPanel(change.OldValue.ToString()))
                {
                    InitializePremiumLicense(change.Node);
                }

                var panelType = (string)change.NewValue;
                EnableDisablePanelProperties(change.Node, panelType);
            }
            else if (change.PropertyId == FireModelDefinitions.FirmwareVersionFpa)
            {
                // If the connection is absent or null, no panel is updated.
                if (change.Node.Connections.TryGetValue(_panelToSystemId, out var connection) && connection is not null)
                {
                    connection.Nodes.ForEach(p =>
                    {
                        var panelType = p.PropertyBag.GetProperty<string>(FireModelDefinitions.PanelTypeProperty);
                        EnableDisablePanelProperties(p, panelType);
                    });
                }
            }
            else
            {
                // Reached for PremiumLicense and IndividualControl, whose new value must be a
                // bool; the cast throws for any other value type.
                var panel = change.Node;
                var isEnabled = (bool)change.NewValue;
                SynchronizeChange(panel, isEnabled);
                SetPremiumLicenseCommentReadOnly(panel, isEnabled);
            }
        }

        public void Undo(RuntimeChange change, bool undo, SearchContext context)
        {
            if (change is not RuntimeChangeProperty propertyChange)
            {
                return;
            }

            if (IsPanelFeaturesProperty(propertyChange.PropertyId))
            {
                var panel = propertyChange.Node;
                var isEnabled = (bool)propertyChange.NewValue;
                // On undo, the restored state is taken as the negation of the recorded new value;
                // on redo, the new value is used as it is.
                var isPremiumLicense = undo ? !isEnabled : isEnabled;
                SetPremiumLicenseCommentReadOnly(panel, isPremiumLicense);
            }
        }

        private static bool IsPanelFeaturesProperty(string property) =>
            property == FireModelDefinitions.PremiumLicenseProperty ||
            property == FireModelDefinitions.IndividualControlProperty;

        private static bool IsLegacyPanelType(string panelType)
            => panelType == "LoopFirePanel"
               || panelType == "ModularFirePanelPreconfigured"
               || panelType == "ModularFirePanel";

        private void SynchronizeChange(Node panel, bool isEnabled)
        {
            panel.PropertyBag.SetProperty(FireModelDefinitions.PremiumLicenseProperty, isEnabled);
            panel.PropertyBag.SetProperty(FireModelDefinitions.IndividualControlProperty, isEnabled);
        }

        private void SetPremiumLicenseCommentReadOnly(Node panel, bool isPremium)
        {
            panel.PropertyBag.SetProperty(FireModelDefinitions.PremiumLicenseCommentPropertyIsReadOnly, !isPremium);
            panel.PropertyBag.RaiseChanged(FireModelDefinitions.PremiumLicenseCommentProperty);
        }

        private void EnableDisablePanelProperties(Node panel, string panelType)
        {
            // The FPA properties stay enabled for any non-FPA panel, and for an FPA panel only
            // when the system under the runtime root has the latest FPA firmware.
            bool fpaPropertiesAreEnabled = !PanelHelper.IsFpaPanel(panelType) || PanelHelper.IsFpaPanel(panelType) && FirmwareHelper.IsSystemLatestForFpaPanels(panel.RuntimeContext.Runtime.Root);
            // Runs before the enable calls, so the license and individual control values are
            // adjusted first.
            CheckPremiumLicense(panel, panelType);
            panel.PropertyBag.EnableProperty(FireModelDefinitions.PremiumLicenseProperty, fpaPropertiesAreEnabled);
            panel.PropertyBag.EnableProperty(FireModelDefinitions.PremiumLicenseCommentProperty, fpaPropertiesAreEnabled);
            panel.PropertyBag.EnableProperty(FireModelDefinitions.IndividualControlProperty, fpaPropertiesAreEnabled);
            // The language property is editable only for the three legacy panel types.
            panel.PropertyBag.EnableProperty(FireModelDefinitions.PanelLanguageProperty, IsLegacyPanelType(panelType));
        }

        private void CheckPremiumLicense(Node panel, string panelType)
        {
            bool isLegacyModelType = IsLegacyPanelType(panelType);
            // A legacy panel on the latest firmware gets the license switched on and marked
            // read-only. A non-legacy panel gets the flag cleared. A legacy panel on older
            // firmware keeps its current state.
            if (isLegacyModelType && FirmwareHelper.IsSystemLatestForFpaPanels(panel.RuntimeContext.Runtime.Root))
            {
                InitializePremiumLicense(panel);
                EnableDisablePremiumCheckbox(panel, true);
            }
            else if (!isLegacyModelType)
            {
                EnableDisablePremiumCheckbox(panel, false);
            }
        }

        private void EnableDisablePremiumCheckbox(Node panel, bool value)
        {
            panel.PropertyBag.SetProperty(FireModelDefinitions.PremiumLicensePropertyIsReadOnly, value);
            // Raising the change lets listeners of the license property pick up the new read-only
            // state.
            panel.PropertyBag.RaiseChanged(FireModelDefinitions.PremiumLicenseProperty);
            // Individual control is written straight into internal storage as the opposite of the
            // read-only flag, so a read-only license means individual control is false.
            panel.PropertyBag.InternalStorage[FireModelDefinitions.IndividualControlProperty] = !value;
        }

        private void InitializePremiumLicense(Node panel)
        {
            // Writes directly to internal storage instead of going through SetProperty.
            panel.PropertyBag.InternalStorage[FireModelDefinitions.PremiumLicenseProperty] = true;
        }
    }
}
