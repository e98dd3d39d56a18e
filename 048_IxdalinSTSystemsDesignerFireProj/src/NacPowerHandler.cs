using System;
using System.Collections.Generic;
using System.Linq;

using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    ///  Power Handler Class for Notification Appliance Circuit Controller(NAC).
    ///  Can supply other devices.
    /// </summary>
    /// <seealso cref="BaseInterfaceModulePowerHandler" />
    /// <seealso cref="Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeChangePropertyObserver" />
    internal class NacPowerHandler : BaseInterfaceModulePowerHandler, IPowerHandler, IRuntimeChangePropertyObserver
    {
        /// <summary>
        /// The default cable resistance values.
        /// </summary>
        private static readonly Decimal DefaultCableResistance = 0.0178m;

        /// <summary>
        /// The CTNs of the products handled by this power handler.
        /// </summary>
        private readonly string[] _availableCtns;

        /// <summary>
        /// The maximum alarm current attribute id.
        /// </summary>
        private readonly int _maxAlarmCurrent;

        /// <summary>
        /// The minimum operating voltage attribute id.
        /// </summary>
        private readonly int _minOperVoltAttribute;

        /// <summary>
        /// The maximum current consumption NAC attribute id.
        /// </summary>
        private readonly int _maxCurrConsNacAttribute;

        /// <summary>
        /// The attribute id telling whether inrush is considered for the AUX calculation.
        /// </summary>
        private readonly int _isInrushConsiderToAuxCalc;

        /// <summary>  
        /// Constructor for the class <see cref="NacPowerHandler"/>  
        /// </summary>  
        /// <param name="helper">IModelHelper to interact with model.</param>  
        /// <param name="change">IRuntimeChangeController to subscribe property change.</param>  
        /// <param name="modelErrorRegister">ModelErrorRegister to register errors.</param>  
        /// <param name="localizationService">ILocalizationService to retrieve common localized entries.</param>  
        /// <param name="languageService">ILanguageService to set language.</param>  
        /// <param name="calculator">PowerSchemeCalculator to get product current.</param>  
        /// <param name="data">PowerSchemeDataService to interact with power scheme</param>  
        public NacPowerHandler(IModelHelper helper, IRuntimeChangeController change, IModelErrorRegister modelErrorRegister, ILocalizationService localizationService, ILanguageService languageService, PowerSchemeCalculator calculator, PowerSchemeDataService data)
            : base(helper, modelErrorRegister, localizationService, languageService, calculator, data)
        {
            // Attribute ids are resolved once at construction, so every later lookup relies on the
            // model definitions being loaded before this handler is built.
            _maxAlarmCurrent = _helper.GetAttributeId(FireModelDefinitions.MaxAlarmCurrentAttribute);
            _minOperVoltAttribute = _helper.GetAttributeId(FireModelDefinitions.MinOperVoltAttribute);
            _maxCurrConsNacAttribute = _helper.GetAttributeId(FireModelDefinitions.MaxCurrConsNacAttribute);
            _isInrushConsiderToAuxCalc = _helper.GetAttributeId(FireModelDefinitions.IsInrushConsiderToAuxCalcAttribute);
            // Only cable length and cross section edits trigger a recalculation through
            // PropertyChanged; other device changes reach this handler through Add or Calculate.
            change.SubscribePropertyChanged(FireModelDefinitions.NonIsolatedCableLengthProperty, this);
            change.SubscribePropertyChanged(FireModelDefinitions.NonIsolatedCableCrossSectionProperty, this);

            int powerHandlerAttribute = _helper.GetAttributeId(FireModelDefinitions.PowerHandlerAttribute);
            // A product belongs to this handler when its power handler attribute is a prefix of
            // "NacPowerHandler", so an attribute value of "Nac" also matches; products without the
            // attribute are skipped.
            _availableCtns = helper.AllProducts.Where(p => p.Attributes[powerHandlerAttribute] != null && nameof(NacPowerHandler).StartsWith(p.Attributes[powerHandlerAttribute])).Select(a => a.Ctn).ToArray();
        }

        /// <summary>  
        /// Calculate changes about current and voltage.  
        /// </summary>  
        /// <param name="change">The property change.</param>  
        /// <param name="context">The property SearchContext of property changed.</param>  
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            // Cable property changes on nodes of other products are ignored, because the same
            // subscription fires for every node carrying these properties.
            if (_availableCtns.Contains(change.Node.ProductInfo.Ctn))  
            {
                Recalculate(change.Node);
            }
        }

        /// <summary>   
        /// Calculate current and voltage value when AuxLine  added to interface module.   
        /// </summary>   
        /// <param name="node">New added Node object.</param>   
        /// <param name="interfaceInfo">InterfaceInfo information for both parent and child node.</param>   
        /// <param name="upNode">Upper node to current node of property bags.</param>   
        /// <param name="data">Current data value of current node object.</param>   
        /// <returns>The updated PowerSchemeCurrentData value.</returns>   
        public PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
        {
            return this.Recalculate(node);
        }

        /// <summary>   
        /// Calculate current and voltage value for the interface module node.   
        /// </summary>   
        /// <param name="node">Node object for which current is to be calculated.</param>   
        /// <returns>The calculated PowerSchemeCurrentData value.</returns>
        public PowerSchemeCurrentData Calculate(Node node)
        {
            return this.Recalculate(node);
        }

        /// <summary>
        /// Recalculates the NAC.
        /// </summary>
        /// <param name="nac">The Notification Appliance Controller, which was influenced by a modification of devices or wire specifications.</param>
        /// <returns>The calculated PowerSchemeCurrentData value.</returns>
        private PowerSchemeCurrentData Recalculate(Node nac)
        {
            // Errors from the previous run are removed first so that a configuration that is now
            // within limits no longer shows a stale error; both checks below register again from
            // scratch.
            this._modelErrorRegister.Unregister(nac, nameof(NacPowerHandler));

            PowerSchemeCurrentData inputAndOutputCurrents = this._calculator.GetProductCurrent(nac);
            IEnumerable<Connection> powerConnections = this._data.GetPowerUpConnections(nac);

            PowerSchemeCurrent inputCurrent = PowerSchemeCurrent.Zero;
            decimal sumOfmaxCurrCons = 0;
            decimal maxOfMinOperVolt = 0;

            foreach (Connection connection in powerConnections)
            {
                // The primary line output of every node powered by this NAC is added into one
                // input current, which is later added to the NAC's own aux line.
                connection.Nodes.ForEach(n => inputCurrent += this._calculator.GetOutputCurrent(n).PrimaryLine);

                connection.Nodes.ForEach(n =>
                {
                    CalculationData calculationData = this.CalculateMinOperVoltAndMaxCurCons(n);
                    // The highest minimum operating voltage across all downstream devices governs
                    // the cable length, since the worst device sets the allowed voltage drop.
                    maxOfMinOperVolt = Math.Max(calculationData.MaxOfMinOperVolt, maxOfMinOperVolt);
                    sumOfmaxCurrCons += calculationData.SumOfMaxCurrCons;
                });
            }

            // The checks run before the result is built and only register errors; they never
            // change the returned currents.
            this.CheckLimitAlarmNacLine(nac, inputCurrent);
            this.CheckLimitIsolatedCable(nac, sumOfmaxCurrCons, maxOfMinOperVolt);

            // This overwrites the inrush on the aux line of the product current object, so
            // whatever inrush the calculator returned there is replaced.
            inputAndOutputCurrents.AuxLine.CurrentDetails.TemporaryInrush = this.CalculateTemporaryInrushCurrent(nac);

            // The primary line is passed through unchanged; all downstream load is attributed to
            // the aux line.
            return new PowerSchemeCurrentData(inputAndOutputCurrents.PrimaryLine, inputAndOutputCurrents.AuxLine + inputCurrent);
        }

        /// <summary>
        /// Checks the limit for isolated cable.
        /// </summary>
        /// <param name="nac">The Notification Appliance Controller, which was influenced by a modification of devices or wire specifications.</param>
        /// <param name="sumOfmaxCurrCons">The sum of maximum current consumption non-isolated.</param>
        /// <param name="maxOfMinOperVolt">The maximum of minimum operating voltages-isolated.</param>
        private void CheckLimitIsolatedCable(Node nac, decimal sumOfmaxCurrCons, decimal maxOfMinOperVolt)
        {
            // The summed device consumption is in mA, while the voltage formula below works in A
            // and volts.
            var totalCurrent = sumOfmaxCurrCons / 1000; // Convert from mA to A
            // With no consumption the division below would divide by zero, so the maximum length
            // is set to 0 and no error is raised.
            if (totalCurrent > 0)
            {
                var totalNonIsolatedCableLength = (decimal)nac.PropertyBag.GetProperty(FireModelDefinitions.NonIsolatedCableLengthProperty);
                var cableResistance = (decimal)nac.PropertyBag.GetProperty(FireModelDefinitions.NonIsolatedCableCrossSectionProperty);
                // Allowed length = voltage headroom * cross section / (current * resistivity * 2);
                // the factor 2 covers the out and return conductors. Example: (20 V - 16 V) * 1.5
                // / (0.5 A * 0.0178 * 2) = 337.08.
                var maxCableLength = Math.Round((this._data.GetProductInfo(nac.ProductInfo).MinOutVolt - maxOfMinOperVolt) * cableResistance / (totalCurrent * DefaultCableResistance * 2), 2);
                // The computed maximum is stored even when the configured length is within it, so
                // the UI always shows the current limit.
                nac.PropertyBag.SetProperty(FireModelDefinitions.MaxCableLengthProperty, maxCableLength);
                if (totalNonIsolatedCableLength > maxCableLength)
                {
                    this._modelErrorRegister.Register(
                        nac,
                        FireModelDefinitions.MaxCableLengthProperty,
                        nameof(NacPowerHandler),
                        string.Format(Resources.TotalLengthNonIsolatedExceededMaxCableLength, totalNonIsolatedCableLength, maxCableLength),
                        ErrorTypes.Configuration | ErrorTypes.Error);
                }
            }
            else
            {
                nac.PropertyBag.SetProperty(FireModelDefinitions.MaxCableLengthProperty, 0.0m);
            }
        }

        /// <summary>
        ///  Checks the Alarm NAC line limit.
        /// </summary>
        /// <param name="nac">The Notification Appliance Controller, which was influenced by a modification of devices or wire specifications.</param>
        /// <param name="input">The input current calculations.</param>
        private void CheckLimitAlarmNacLine(Node nac, PowerSchemeCurrent input)
        {
            // When the product has no maximum alarm current attribute the limit falls back to 0,
            // so any positive alarm current is reported as exceeded.
            decimal maxAlarmCurrent = this._helper.GetAttributeWithFallback(nac.ProductInfo, this._maxAlarmCurrent, 0.0m);
            if (input.Alarm > maxAlarmCurrent)
            {
                // The error is distributed up and down the tree, unlike the cable length error,
                // which stays attached to the NAC's own property.
                this._modelErrorRegister.Register(
                    nac,
                    null,
                    nameof(NacPowerHandler),
                    string.Format(Resources.TotalAlarmCurrentExceeded, input.Alarm, maxAlarmCurrent),
                    ErrorTypes.Configuration | ErrorTypes.Error,
                    null,
                    DistributionActionTypes.UpAndDown);
            }
        }

        /// <summary>
        /// Calculates the temporary inrush current.
        /// </summary>
        /// <param name="nac">The Notification Appliance Controller, which was influenced by a modification of devices or wire specifications.</param>
        /// <returns>
        /// The temporary inrush current.
        /// </returns>
        private decimal CalculateTemporaryInrushCurrent(Node nac)
        {
            // Only children marked for inrush consideration contribute inrush, weighted by child
            // count; a null children list gives 0.
            var concatenatedTemporaryInrushCurrent = this._helper.GetChildren(nac)?.Where(
                p => p.ProductInfo.Attributes.ContainsInt(this._isInrushConsiderToAuxCalc))
                .Sum(child => this._calculator.GetProductCurrent(child).AuxLine.CurrentDetails.TemporaryInrush
                    * child.Count) ?? 0;
            // Each remaining child contributes its larger alarm current of aux and primary, times
            // its count. Example: aux 10, primary 15 and count 2 give 30.
            var maxAlarmAndConcatenatedAlarmCurrent = this._helper.GetChildren(nac)?.Where(p => !p.ProductInfo.Attributes.ContainsInt(this._isInrushConsiderToAuxCalc))
                .Sum(child =>
                    {
                        PowerSchemeCurrentData productCurrent = this._calculator.GetProductCurrent(child);
                        return Math.Max(productCurrent.AuxLine.Alarm, productCurrent.PrimaryLine.Alarm) * child.Count;
                    }) ?? 0;
            // The alarm load of the other children is added only when some inrush exists; without
            // inrush the result is 0, not the alarm sum.
            return concatenatedTemporaryInrushCurrent <= 0 ? 0 : concatenatedTemporaryInrushCurrent + maxAlarmAndConcatenatedAlarmCurrent;
        }

        /// <summary>
        /// Calculates the minimum operating voltage and maximum current consumption.
        /// </summary>
        /// <param name="node">The Notification Appliance Controller, which was influenced by a modification of devices or wire specifications.</param>
        /// <returns>The calculated CalculationData value.</returns>
        private CalculationData CalculateMinOperVoltAndMaxCurCons(Node node)
        {
            var calculationData = new CalculationData();
            var powerConnections = this._data.GetPowerUpConnections(node);
            foreach (Connection connection in powerConnections)
            {
                connection.Nodes.ForEach(
                    n =>
                        {
                            // -1 marks a missing attribute, so the product info value is used
                            // instead; an attribute value of 0 is still taken as given.
                            var minOperVolt = this._helper.GetAttributeWithFallback(n.ProductInfo, this._minOperVoltAttribute, -1.0m);
                            calculationData.MaxOfMinOperVolt = Math.Max((minOperVolt >= 0) ? minOperVolt : this._data.GetProductInfo(n.ProductInfo).MinOperVolt, calculationData.MaxOfMinOperVolt);

                            var maxCurrConsNac = this._helper.GetAttributeWithFallback(n.ProductInfo, this._maxCurrConsNacAttribute, -1.0m);
                            // Consumption is per device and is multiplied by the node count, so a
                            // node standing for several identical devices counts fully.
                            calculationData.SumOfMaxCurrCons += ((maxCurrConsNac >= 0) ? maxCurrConsNac : this._data.GetProductInfo(n.ProductInfo).MaxCurrConsNac) * n.Count;
                        });
            }

            return calculationData;
        }

        /// <summary>
        /// Keeps calculation data.
        /// </summary>
        private class CalculationData
        {
            /// <summary>
            /// Gets or sets the sum of maximum current consumption isolated.
            /// </summary>
            /// <value>The sum of maximum current consumption isolated.</value>
            public decimal SumOfMaxCurrCons { get; set; }

            /// <summary>
            /// Gets or sets the maximum of minimum operating voltages isolated.
            /// </summary>
            /// <value>The maximum of minimum operating voltages isolated.</value>
            public decimal MaxOfMinOperVolt { get; set; }
        }
    }
}
