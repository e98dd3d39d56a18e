using System;
using System.Collections.Generic;
using System.Linq;

using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Peak Current Handler class to calculate peak current.
    /// </summary>
    internal class PeakCurrentHandler
    {
        /// <summary>
        /// The model helper
        /// </summary>
        private readonly IModelHelper _modelHelper;

        /// <summary>
        /// The power scheme calculator
        /// </summary>
        private readonly PowerSchemeCalculator _calculator;

        /// <summary>
        /// Initializes a new instance of the <see cref="PeakCurrentHandler"/> class.
        /// </summary>
        /// <param name="modelHelper">The model helper.</param>
        /// <param name="calculator">The calculator.</param>
        public PeakCurrentHandler(IModelHelper modelHelper, PowerSchemeCalculator calculator)
        {
            this._modelHelper = modelHelper;
            this._calculator = calculator;
        }

        /// <summary>
        ///  Peak current is present and its value is greater than zero.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <returns>True if peak current is present and false otherwise.</returns>
        internal static bool HasPeakCurrent(IEnumerable<Node> nodes)
        {
            // Every node must already hold a PowerNodeCalculation result; a node without one fails
            // here instead of counting as zero.
            return nodes.Any(n => n.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty).AuxLine.CurrentDetails.PeakAlarm > 0);
        }

        /// <summary>   
        /// Calculates the AUX Current including peak alarm.  
        /// </summary>
        /// <param name="panel">The parent node.</param>
        /// <param name="auxNodes">The AUX nodes.</param>
        /// <param name="auxPeakProperties">The AUX peak calculation info.</param>   
        /// <returns>The calculated PowerSchemeCurrent value.</returns>
        internal PowerSchemeCurrent CalcAuxIncPeakCurrent(Node panel, IEnumerable<Node> auxNodes, AuxCalculationInfo auxPeakProperties)
        {
            // The panel and the peak properties are not used; only the summed node currents are
            // returned.
            return this.CalculateAuxIncPeakCurrent(auxNodes);
        }

        /// <summary>
        /// Calculates the AUX Current including peak alarm and saves output values.
        /// </summary>
        /// <param name="panel">The parent node.</param>
        /// <param name="auxConsumers">The AUX consumers.</param>
        /// <param name="auxPeakProperties">The AUX peak calculation info.</param> 
        internal void CalcAndSaveAuxIncPeakCurrent(Node panel, IEnumerable<AuxConsumer> auxConsumers, AuxCalculationInfo auxPeakProperties)
        {
            var auxCurrent = this.CalculateAuxIncPeakCurrent(auxConsumers);

            SavePeakProperties(panel, auxCurrent, auxPeakProperties);
        }

        /// <summary>   
        /// Saves the peak properties.  
        /// </summary> 
        /// <param name="parent">Parent node of property values.</param>
        /// <param name="AuxCurrent">Power Scheme Current to be save.</param>   
        /// <param name="auxCalculationInfo">The AUX peak calculation info.</param>
        internal static void SavePeakProperties(Node parent, PowerSchemeCurrent AuxCurrent, AuxCalculationInfo auxCalculationInfo)
        {
            // Values are rounded to two decimals only for storage; the unrounded sum is not kept.
            parent.PropertyBag.SetProperty(auxCalculationInfo.StandbyProperty, Math.Round(AuxCurrent.Standby, 2));
            parent.PropertyBag.SetProperty(auxCalculationInfo.AlarmProperty, Math.Round(AuxCurrent.Alarm, 2));
            parent.PropertyBag.SetProperty(auxCalculationInfo.InrushProperty, Math.Round(AuxCurrent.Inrush, 2));
        }

        /// <summary>   
        /// AUX1 and AUX2 aux peak inc values.  
        /// </summary>
        /// <param name="auxCalculationInfo">The AUX peak calculation info.</param>   
        /// <returns>The calculated AuxCalculationInfo value.</returns>
        internal static AuxCalculationInfo GetLsnAuxPeakProperties(AuxCalculationInfo auxCalculationInfo)
        {
            // Any value other than AUX1 selects the AUX2 property set, including empty or unknown
            // inputs.
            return auxCalculationInfo.AuxInputAux == FireModelDefinitions.AuxInputAux1 ? GetLsnAux1PeakProperties() : GetLsnAux2PeakProperties();
        }

        /// <summary>   
        /// Get the BCM alarm, standby and inrush peak curernt .  
        /// </summary>
        /// <returns>The calculated AuxCalculationInfo value.</returns>
        internal static AuxCalculationInfo GetBcmAuxPeakProperties()
        {
            // BCM, FPP and FPP3000 have a single aux output, so the aux input name is empty.
            return new AuxCalculationInfo(string.Empty, FireModelDefinitions.AuxBcmAlarmIncPeakCurrentProperty, FireModelDefinitions.AuxBcmStandbyIncPeakCurrentProperty, FireModelDefinitions.AuxBcmInrushIncPeakCurrentProperty);
        }

        /// <summary>   
        /// Get the FPP alarm, standby and inrush peak curernt .  
        /// </summary>
        /// <returns>The calculated AuxCalculationInfo value.</returns>
        internal static AuxCalculationInfo GetFppAuxPeakProperties()
        {
            return new AuxCalculationInfo(string.Empty, FireModelDefinitions.AuxFppAlarmIncPeakCurrentProperty, FireModelDefinitions.AuxFppStandbyIncPeakCurrentProperty, FireModelDefinitions.AuxFppInrushIncPeakCurrentProperty);
        }

        /// <summary>   
        /// Get the FPP alarm, standby and inrush peak curernt .  
        /// </summary>
        /// <returns>The calculated AuxCalculationInfo value.</returns>
        internal static AuxCalculationInfo GetFpp3000AuxPeakProperties()
        {
            return new AuxCalculationInfo(string.Empty, FireModelDefinitions.AuxFpp3000AlarmIncPeakCurrentProperty, FireModelDefinitions.AuxFpp3000StandbyIncPeakCurrentProperty, FireModelDefinitions.AuxFpp3000InrushIncPeakCurrentProperty);
        }

        /// <summary>   
        /// Get the LSN aux1 alarm, standby and inrush peak curernt
        /// </summary>
        /// <returns>The calculated AuxCalculationInfo value.</returns>
        private static AuxCalculationInfo GetLsnAux1PeakProperties()
        {
            return new AuxCalculationInfo(FireModelDefinitions.AuxInputAux1, FireModelDefinitions.Aux1AlarmIncPeakCurrentProperty, FireModelDefinitions.Aux1StandbyIncPeakCurrentProperty, FireModelDefinitions.Aux1InrushIncPeakCurrentProperty);
        }

        /// <summary>   
        /// Get the LSN aux 2 alarm, standby and inrush peak curernt
        /// </summary>
        /// <returns>AuxCalculationInfo of LSN AUX 2 peak properties.</returns>
        private static AuxCalculationInfo GetLsnAux2PeakProperties()
        {
            return new AuxCalculationInfo(FireModelDefinitions.AuxInputAux2, FireModelDefinitions.Aux2AlarmIncPeakCurrentProperty, FireModelDefinitions.Aux2StandbyIncPeakCurrentProperty, FireModelDefinitions.Aux2InrushIncPeakCurrentProperty);
        }

        /// <summary>   
        /// Get the AUX peak curernt
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>The calculated PowerSchemeCurrent value.</returns>
        private static PowerSchemeCurrent GetCurrentIncPeak(Node node)
        {
            var auxPeakCurrent = node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty).AuxLine;
            var peakAlarm = auxPeakCurrent.CurrentDetails.PeakAlarm;
            // The peak alarm is added to every component; inrush uses the larger of alarm and
            // inrush first. Example: standby 2, alarm 10, inrush 8 and peak 5 give 7, 15, 15.
            return new PowerSchemeCurrent(auxPeakCurrent.Standby + peakAlarm, auxPeakCurrent.Alarm + peakAlarm, Math.Max(auxPeakCurrent.Alarm, auxPeakCurrent.Inrush) + peakAlarm);
        }

        /// <summary>   
        /// Calculate the AUX peak current including maximum peak alarm value.  
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <returns>The calculated PowerSchemeCurrent value.</returns>
        private PowerSchemeCurrent CalculateAuxIncPeakCurrent(IEnumerable<Node> nodes)
        {
            var aux = PowerSchemeCurrent.Zero;
            // Peaks are added per node, not maximised across nodes, so several peaking consumers
            // accumulate.
            nodes.ForEach(s => aux += GetCurrentIncPeak(s));
            return aux;
        }

        /// <summary>   
        /// Calculate AUX peak current including maximum peak alarm value.  
        /// </summary>
        /// <param name="auxConsumers">AUX consumer info value.</param>   
        /// <returns>The calculated PowerSchemeCurrent value.</returns>
        private PowerSchemeCurrent CalculateAuxIncPeakCurrent(IEnumerable<AuxConsumer> auxConsumers)
        {
            var aux = PowerSchemeCurrent.Zero;
            // This is the same summation as for nodes, reading each consumer's node and its stored
            // calculation.
            auxConsumers.ForEach(s => aux += GetCurrentIncPeak(s.Node));
            return aux;
        }
    }
}
