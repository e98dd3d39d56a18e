/*
 * Extends the default power handling: after the base result is built for a node, the primary
 * standby and alarm currents are rounded to two decimals and written to the node's property bag as
 * both its own and its total currents.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class PanelPowerHandler : DefaultPowerHandler
    {
        public PanelPowerHandler(PowerSchemeDataService data, PowerSchemeCalculator calculator) : base(data, calculator)
        {
        }

        protected override PowerSchemeCurrentData CreateResult(Node node, PowerSchemeCurrent primary, PowerSchemeCurrent aux)
        {
            var basePowerSchemeCurrentData = base.CreateResult(node, primary, aux);
            // Math.Round defaults to round-half-to-even, so a standby of 0.125 is stored as 0.12.
            node.PropertyBag.SetProperty(FireModelDefinitions.StandbyCurrentProperty, System.Math.Round(primary.Standby, 2));
            node.PropertyBag.SetProperty(FireModelDefinitions.AlarmCurrentProperty, System.Math.Round(primary.Alarm, 2));

            // Totals reuse the primary values; the aux current is not added.
            node.PropertyBag.SetProperty(FireModelDefinitions.TotalStandbyCurrentProperty, System.Math.Round(primary.Standby, 2));
            node.PropertyBag.SetProperty(FireModelDefinitions.TotalAlarmCurrentProperty, System.Math.Round(primary.Alarm, 2));

            // The base result is returned unchanged; only the node's properties are altered.
            return basePowerSchemeCurrentData;
        }
    }
}
