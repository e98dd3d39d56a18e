/*
 * Keeps each panel's battery buffer checkbox in line with its standby time and the localized
 * safety rules. It subscribes to changes of the standby time property and of "ProjectCountry".
 * Both paths end in UpdateBatteryBuffer, which decides the read-only flag and the value, then
 * writes them to the panel's property bag through UpdateCheckboxBatteryBuffer.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    internal class BatteryBufferHandler : IRuntimeService, IRuntimeChangePropertyObserver
    {
        private readonly ILocalizedRules _localizedRules;
        private readonly IPropertyService _propertyService;
        private readonly IModelHelper _modelHelper;

        public BatteryBufferHandler(IRuntimeChangeController runtimeChange, ILocalizedRules localizedRules, IPropertyService propertyService, IModelHelper modelHelper)
        {
            this._localizedRules = localizedRules;
            this._propertyService = propertyService;
            this._modelHelper = modelHelper;
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.StandbyTimeProperty, this);
            runtimeChange.SubscribePropertyChanged("ProjectCountry", this);
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            if (change.PropertyId == "ProjectCountry")
            {
                // A country change re-evaluates every direct child of the changed node except the
                // first one, without treating it as a limit crossing, so unlocked checkboxes keep
                // their current values.
                this._modelHelper.GetChildren(change.Node, 1).Skip(1).ForEach(p => this.UpdateBatteryBuffer(p, false));
            }
            else
            {
                if (!change.Initialization)
                {
                    // True only when the standby time rises across 24: 12 to 48 gives true, while
                    // 48 to 72 or 48 to 12 give false. Changes flagged as initialization are
                    // skipped entirely.
                    var standbyTimineChanged = (int)change.OldValue < 24 && (int)change.NewValue >= 24;
                    this.UpdateBatteryBuffer(change.Node, standbyTimineChanged);
                }
            }
        }

        private void UpdateBatteryBuffer(Node panel, bool limitsChanged)
        {
            var standbyTime = (int)panel.PropertyBag.GetProperty(FireModelDefinitions.StandbyTimeProperty);
            var currentBatteryBufferValue = panel.PropertyBag.GetProperty<bool>(FireModelDefinitions.BatteryBufferProperty);

            var safetyDoctrineDIN = this._localizedRules.IsValid("Vde0833_SafetyFactor");
            // Under this rule, a standby time below 24 forces the buffer on and locks it, and a
            // rise across 24 unlocks and clears it. In every other case the checkbox is unlocked
            // and keeps its value.
            if (safetyDoctrineDIN && standbyTime < 24)
            {
                this.UpdateCheckboxBatteryBuffer(panel, true, true);
            }
            else if (safetyDoctrineDIN && limitsChanged == true)
            {
                this.UpdateCheckboxBatteryBuffer(panel, false, false);
            }
            else
            {
                this.UpdateCheckboxBatteryBuffer(panel, false, currentBatteryBufferValue);
            }
        }

        private void UpdateCheckboxBatteryBuffer(Node panel, bool isReadonly, bool value)
        {
            panel.PropertyBag.SetProperty(FireModelDefinitions.BatteryBufferPropertyIsReadOnly, isReadonly);
            panel.PropertyBag.SetProperty(FireModelDefinitions.BatteryBufferProperty, value);
            // Raised after both writes, so listeners see the new read-only flag and the new value
            // together.
            panel.PropertyBag.RaiseChanged(FireModelDefinitions.BatteryBufferProperty);
        }
    }
}
