using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

using static Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.LsnLengthDefaultValues;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

/// <summary>
/// Provides functions for power calculation of I2M1.
/// </summary>
internal class I2M1PowerHandler : BaseInterfaceModulePowerHandler, IPowerHandler
{
    /// <summary>
    /// The standard stand by current of I2M1 device (mA)
    /// </summary>
    private static readonly decimal AverageStandbyCurrentI2m1 = 8.5M;

    /// <summary>
    /// The standard alarm current of I2M1 device (mA)
    /// </summary>
    private static readonly decimal AverageAlarmCurrentI2m1 = 18.0M;

    /// <summary>
    /// The maximum alarm current of I2M1 device (mA)
    /// </summary>
    private static readonly decimal MaxAlarmCurrentI2m1 = 36.0M;

    /// <summary>
    /// Inrush current constant for line (mA)
    /// </summary>
    private static readonly decimal PeakCurrentI2M1 = 23.5M;

    /// <summary>
    /// The end of line current is 8 mA.
    /// </summary>
    private static readonly decimal EOL = 8.0M;
    private readonly int _i2M1LineRequiresTreeInterfaceId;
    private readonly int _i2M1OutputLineClientsInterfaceId;
    private readonly int _maxAlarmCurrent;
    private readonly int _isInrushConsiderToAuxCalc;

    /// <summary>
    /// Initializes a new instance of the <see cref="I2M1PowerHandler" /> class.
    /// </summary>
    /// <param name="helper">Model helper instance.</param>
    /// <param name="modelErrorRegister">errorRegister</param>
    /// <param name="localizationService">The localization service.</param>
    /// <param name="languageService">The Language service.</param>
    /// <param name="calculator">The power calculator instance.</param>
    /// <param name="data">The power scheme data instance.</param>
    public I2M1PowerHandler(IModelHelper helper, IModelErrorRegister modelErrorRegister, ILocalizationService localizationService, ILanguageService languageService, PowerSchemeCalculator calculator, PowerSchemeDataService data)
        : base(helper, modelErrorRegister, localizationService, languageService, calculator, data)
    {
        this._i2M1LineRequiresTreeInterfaceId = _helper.GetInterfaceIdByName(FireModelDefinitions.I2M1LineRequiresTreeInterface);
        this._i2M1OutputLineClientsInterfaceId = _helper.GetInterfaceIdByName(FireModelDefinitions.I2M1OutputLineClientsInterface);
        _isInrushConsiderToAuxCalc = _helper.GetAttributeId(FireModelDefinitions.IsInrushConsiderToAuxCalcAttribute);
        // Attribute IDs are resolved once. The attribute values are read per product at
        // calculation time.
        _maxAlarmCurrent = _helper.GetAttributeId(FireModelDefinitions.MaxAlarmCurrentAttribute);
    }

    /// <summary>
    /// Called when an item added.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="interfaceInfo">The connected interface.</param>
    /// <param name="upNode">The related (up) node.</param>
    /// <param name="data">The input data.</param>
    /// <returns>
    /// The output data.
    /// </returns>
    public PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
    {
        return Recalculate(node);
    }

    /// <summary>
    /// Called to recalculate something.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <returns>
    /// The calculated values.
    /// </returns>
    public PowerSchemeCurrentData Calculate(Node node)
    {
        return Recalculate(node);
    }

    /// <summary>
    /// Calculation function for Standby, Alarm and Inrush currents.
    /// </summary>
    /// <param name="i2m1">The I2M1 node.</param>
    /// <returns>
    /// Calculates currents
    /// </returns>
    private PowerSchemeCurrentData Recalculate(Node i2m1)
    {
        // start by unregistering all errors
        this._modelErrorRegister.Unregister(i2m1, nameof(I2M1PowerHandler));

        // first get the downstream currents
        PowerSchemeCurrent outputLine = new(0M, 0M, 0M);
        PowerSchemeCurrent lsnPeripheral = new(0M, 0M, 0M);

        decimal temporaryInrush = 0.0M;
        PowerSchemeCurrentData childData = _calculator.GetProductCurrent(i2m1);
        PowerSchemeCurrent primary = childData.AuxLine;
        // With no output-line devices the supply headroom is the 23.5 mA peak minus the aux-line
        // alarm, for example 23.5 - 5 = 18.5.
        decimal supplyAlarmCurrentValue = PeakCurrentI2M1 - childData.AuxLine.Alarm;
        decimal maxTransmission = 0.0M;

        if (I2M1Helper.HasDevicesInOutputLine(i2m1, _helper))
        {
            foreach (Connection dc in this._data.GetPowerUpConnections(i2m1))
            {
                dc.Nodes.ForEach(n => outputLine += this._calculator.GetOutputCurrent(n).PrimaryLine);
            }

            // The fixed averages are reduced by the module's own aux current, so adding primary
            // back gives exactly 8.5 mA standby and 18 mA alarm.
            lsnPeripheral = new PowerSchemeCurrent(AverageStandbyCurrentI2m1, AverageAlarmCurrentI2m1, AverageStandbyCurrentI2m1) - primary;
            temporaryInrush = this.CalculateTemporaryInrushCurrent(i2m1);
            maxTransmission = AverageAlarmCurrentI2m1;
            // The aux-line alarm plus lsnPeripheral.Alarm always totals 18 mA, so this is always
            // 23.5 - 18 = 5.5 mA when the output line has devices.
            supplyAlarmCurrentValue = PeakCurrentI2M1 - (childData.AuxLine.Alarm + lsnPeripheral.Alarm);

            this.CheckLimitAlarmLine(i2m1, outputLine);
        }

        // When the output line has devices, the alarm total is 18 mA plus the output-line alarm,
        // and standby is 8.5 mA. The output line adds no standby or inrush here.
        PowerSchemeCurrent line = new(primary.Standby + lsnPeripheral.Standby, primary.Alarm + lsnPeripheral.Alarm + outputLine.Alarm, primary.Inrush + lsnPeripheral.Inrush, new PowerSchemeCurrentDetails(temporaryInrush, supplyAlarmCurrentValue, maxTransmission));
        return new PowerSchemeCurrentData(childData.PrimaryLine, line);
    }

    /// <summary>
    /// Check the limit alarm current for output
    /// </summary>
    /// <param name="i2m1">Output line</param>
    /// <param name="input">Alarm current</param>
    private void CheckLimitAlarmLine(Node i2m1, PowerSchemeCurrent input)
    {
        // If the product lacks the attribute, the limit is 0. Because the sum below is never under
        // 8 mA, the overload error is then always raised.
        decimal maxAlarmCurrent = _helper.GetAttributeWithFallback(i2m1.ProductInfo, _maxAlarmCurrent, 0.0M);

        // The calculated I2M1 alarm current value also includes 8 mA for EOL
        decimal sumAlarm = input.Alarm + EOL;
        // Example: 30 mA of output-line alarm plus 8 mA end-of-line gives 38 mA, which is flagged
        // against a 36 mA limit.
        if (sumAlarm > maxAlarmCurrent)
        {
            this._modelErrorRegister.Register(i2m1, null, nameof(I2M1PowerHandler), string.Format(Resources.TotalAlarmCurrentExceeded, sumAlarm, maxAlarmCurrent), ErrorTypes.Power | ErrorTypes.PowerBudget, null, DistributionActionTypes.None);
        }
    }

    /// <summary>
    /// Calculates the I2M1 Inrush Current
    /// </summary>
    /// <param name="i2m1">Node to be calculated</param>
    /// <returns>The variable current to be returned</returns>
    private decimal CalculateTemporaryInrushCurrent(Node i2m1)
    {
        // Children of the same product as this module are left out. A null child list makes both
        // sums 0.
        List<Node> outputLineClientsList = this._helper
                    .GetChildren(i2m1)?
                    .Where(d => d.ProductInfo.Id != i2m1.ProductInfo.Id)
                    .ToList();
        decimal temporary = outputLineClientsList?.Where(p => p.ProductInfo.Attributes.ContainsInt(_isInrushConsiderToAuxCalc))
            .Sum(child => this._calculator.GetProductCurrent(child).AuxLine.CurrentDetails.TemporaryInrush * child.Count) ?? 0;
        decimal constant = outputLineClientsList?.Where(p => !p.ProductInfo.Attributes.ContainsInt(_isInrushConsiderToAuxCalc))
            .Sum(child =>
            {
                var data = this._calculator.GetProductCurrent(child);
                // Clients without the inrush attribute count at whichever alarm current is larger,
                // aux or primary, times their count.
                return (decimal)(Math.Max(data.AuxLine.Alarm, data.PrimaryLine.Alarm) * child.Count);
            }) ?? 0;
        // With no inrush-contributing client the result is 0, even when the constant part is above
        // zero.
        if (temporary <= 0.0M)
        {
            return 0M;
        }

        // 36 + inrush current + the constant implied
        return MaxAlarmCurrentI2m1 + temporary + constant;
    }
}
