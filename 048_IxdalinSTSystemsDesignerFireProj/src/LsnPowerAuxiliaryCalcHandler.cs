/*
 * Computes the auxiliary-line current totals for an LSN loop node and checks loop currents against
 * their limits, registering a model error for each limit that is exceeded. CalculateAux sums the
 * aux-line output of the matching upper aux nodes, stores the rounded totals on the loop, then
 * runs three separate aux checks. CheckPrimaryLineLimits does the same for primary alarm and
 * standby current. Every check goes through EnsureLimit, which gets its limit from GetLsnLimit and
 * may also write that limit onto the loop as a property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class LsnPowerAuxiliaryCalcHandler
    {
        private readonly IModelHelper _modelHelper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly ILocalizationService _localizationService;
        private readonly PowerSchemeCalculator _calculator;
        private readonly ClassicLoopDataProvider _classicLoopDataProvider;
        private readonly PeakCurrentHandler _peakCurrentHandler;

        /// <summary>
        /// Attribute ids are resolved once here; GetMaxCurrentByCurrentType compares against them
        /// to decide whether classic-loop values replace the product attribute.
        /// </summary>
        private readonly int _maxStandbyCurrent;
        private readonly int _maxAlarmCurrent;
        private readonly int _maxAuxAlarmCurrent;

        private readonly string _resourcesAuxAlarmExceeded;
        private readonly string _resourcesAuxInrushExceeded;
        private readonly string _resourcesAlarmCurrentExceeded;
        private readonly string _resourcesStandbyCurrentExceeded;

        public LsnPowerAuxiliaryCalcHandler(IModelHelper modelHelper, IModelErrorRegister modelErrorRegister, ILocalizationService localizationService, PowerSchemeCalculator calculator, ClassicLoopDataProvider classicLoopDataProvider, PeakCurrentHandler peakCurrentHandler)
        {
            _modelHelper = modelHelper;
            _modelErrorRegister = modelErrorRegister;
            _localizationService = localizationService;
            _calculator = calculator;
            _classicLoopDataProvider = classicLoopDataProvider;
            _peakCurrentHandler = peakCurrentHandler;

            _maxStandbyCurrent = _modelHelper.GetAttributeId(FireModelDefinitions.MaxStandbyCurrentAttribute);
            _maxAlarmCurrent = _modelHelper.GetAttributeId(FireModelDefinitions.MaxAlarmCurrentAttribute);
            _maxAuxAlarmCurrent = _modelHelper.GetAttributeId(FireModelDefinitions.MaxAuxAlarmCurrentAttribute);

            _resourcesAuxAlarmExceeded = TextResources.Resources.TotalAuxVarAlarmCurrentExceeded;
            _resourcesAuxInrushExceeded = TextResources.Resources.TotalAuxVarInrushCurrentExceeded;
            _resourcesAlarmCurrentExceeded = TextResources.Resources.TotalAlarmCurrentExceeded;
            _resourcesStandbyCurrentExceeded = TextResources.Resources.TotalStandbyCurrentExceeded;
        }

        /// <summary>
        /// Returns the unrounded aux total. The filter is a deferred LINQ query, so each check that
        /// receives it runs the filter again over upperAuxNodes.
        /// </summary>
        internal PowerSchemeCurrent CalculateAux(Node loop, List<Node> upperAuxNodes, AuxCalculationInfo auxCalculationInfo)
        {
            // With no matching nodes the total stays zero, and zeros are written to the three loop
            // properties.
            var aux = PowerSchemeCurrent.Zero;

            var nodes = upperAuxNodes.Where(s => _modelHelper.GetScopedParentOrSelf(s).PropertyBag.PropertyEquals(FireModelDefinitions.ZonePredefinedProperty, auxCalculationInfo.AuxInputAux));
            nodes.ForEach(s => aux += _calculator.GetOutputCurrent(s).AuxLine);

            // Only the stored properties are rounded; the checks and the return value use the
            // exact sum. Decimal Math.Round rounds half to even, so 0.125 is stored as 0.12.
            loop.PropertyBag.SetProperty(auxCalculationInfo.AlarmProperty, Math.Round(aux.Alarm, 2));
            loop.PropertyBag.SetProperty(auxCalculationInfo.StandbyProperty, Math.Round(aux.Standby, 2));
            loop.PropertyBag.SetProperty(auxCalculationInfo.InrushProperty, Math.Round(aux.Inrush, 2));

            // The checks are independent, so one loop can get errors from several of them. The
            // peak check also always saves the peak properties, even when it reports nothing.
            CheckLsnAuxLimitsIncMaxAlarmCurrent(loop, auxCalculationInfo, aux, nodes);
            CheckLsnAuxLimitsIncPeakCurrent(loop, auxCalculationInfo, aux, nodes);

            CheckLsnAuxLimitsForCurrentConsumption(loop, auxCalculationInfo, aux);
            return aux;
        }

        /// <summary>
        /// Standby is checked only when alarm is within its limit, so at most one primary error is
        /// registered. Standby passes no max-current property, so its limit is not stored on the
        /// loop.
        /// </summary>
        internal void CheckPrimaryLineLimits(Node loop, PowerSchemeCurrent primary)
        {
            if (!EnsureLimit(loop, primary.Alarm, new ErrorInfo(_maxAlarmCurrent, FireModelDefinitions.AlarmCurrentProperty, FireModelDefinitions.MaxAlarmCurrentProperty,
                _resourcesAlarmCurrentExceeded, null), true))
            {
                EnsureLimit(loop, primary.Standby, new ErrorInfo(_maxStandbyCurrent, FireModelDefinitions.StandbyCurrentProperty, null, _resourcesStandbyCurrentExceeded, null), true);
            }
        }

        /// <summary>
        /// Returns true only when the current exceeds the limit and an error was registered.
        /// Callers use false to decide whether to run their second check.
        /// </summary>
        private bool EnsureLimit(Node loop, decimal current, ErrorInfo errorInfo, bool hasUiProperty)
        {
            var limit = GetLsnLimit(loop, errorInfo.MaxCurrentAttribute, errorInfo.MaxCurrentProperty);

            if (current > limit)
            {
                string message;
                var auxName = errorInfo.AuxName == null ? null : _localizationService[errorInfo.AuxName];
                if (hasUiProperty)
                {
                    // First throws if the loop has no definition for CurrentProperty, so
                    // hasUiProperty must be true only when that property exists on the loop.
                    var currentPropertyDefinition = loop.PropertyBag.GetPropertyDefinitions().First(s => s.PropertyId == errorInfo.CurrentProperty);
                    // The placeholder order here is {0} formatted current, {1} limit, {2} aux
                    // name. The non-UI branch uses aux name, current, limit, so each resource
                    // string must match the branch it is used with.
                    message = string.Format(errorInfo.ResourceString, currentPropertyDefinition.Formatter.GetString(currentPropertyDefinition, null, current), limit, auxName);
                }
                else
                {
                    message = string.Format(errorInfo.ResourceString, auxName, current, limit);
                }
                // The error is tied to the current property only when that property is shown in
                // the UI; otherwise it is registered on the loop alone.
                _modelErrorRegister.Register(loop, hasUiProperty ? errorInfo.CurrentProperty : null, "LsnPowerHandler", message);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The peak total is computed only when some node has peak current and no node has a
        /// positive MaxAlarm; nodes with MaxAlarm are handled by the max-alarm check instead.
        /// Otherwise the plain aux total is saved as the peak values. Inrush is checked only if
        /// alarm passes.
        /// </summary>
        private void CheckLsnAuxLimitsIncPeakCurrent(Node loop, AuxCalculationInfo auxCalculationInfo, PowerSchemeCurrent aux, IEnumerable<Node> nodes)
        {
            var auxAlarmCurrentIncPeakCurrent = aux;
            if (PeakCurrentHandler.HasPeakCurrent(nodes) && !HasAnyNodeWithMaxCurrent(nodes))
            {
                auxAlarmCurrentIncPeakCurrent = _peakCurrentHandler.CalcAuxIncPeakCurrent(loop, nodes, PeakCurrentHandler.GetLsnAuxPeakProperties(auxCalculationInfo));
                if (!EnsureLimit(loop, auxAlarmCurrentIncPeakCurrent.Alarm,
                    new ErrorInfo(_maxAuxAlarmCurrent, null, FireModelDefinitions.MaxAuxCurrentProperty, TextResources.Resources.TotalAuxAlarmIncPeakCurrent, auxCalculationInfo.AuxInputAux), false))
                {
                    EnsureLimit(loop, auxAlarmCurrentIncPeakCurrent.Inrush,
                    new ErrorInfo(_maxAuxAlarmCurrent, null, FireModelDefinitions.MaxAuxCurrentProperty, TextResources.Resources.TotalAuxInrushIncPeakCurrent, auxCalculationInfo.AuxInputAux), false);
                }
            }
            PeakCurrentHandler.SavePeakProperties(loop, auxAlarmCurrentIncPeakCurrent, PeakCurrentHandler.GetLsnAuxPeakProperties(auxCalculationInfo));
        }

        /// <summary>
        /// Adds the MaxAlarm of every node with a positive MaxAlarm to the aux alarm total. For
        /// example, an aux alarm of 100 plus nodes with 30 and 20 gives 150 to compare with the
        /// limit. Nothing is checked when no node qualifies.
        /// </summary>
        private void CheckLsnAuxLimitsIncMaxAlarmCurrent(Node loop, AuxCalculationInfo auxCalculationInfo, PowerSchemeCurrent aux, IEnumerable<Node> nodes)
        {
            decimal totalMaxAlarm = default;
            var gasNodes = nodes.Where(n => HasMaxCurrent(n));
            if (gasNodes.Any())
            {
                gasNodes.ForEach(node => totalMaxAlarm += node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty).AuxLine.CurrentDetails.MaxAlarm);
                EnsureLimit(loop, (aux.Alarm + totalMaxAlarm),
                   new ErrorInfo(_maxAuxAlarmCurrent, null, FireModelDefinitions.MaxAuxCurrentProperty, TextResources.Resources.TotalAuxAlarmIncMaxAlarmCurrent, auxCalculationInfo.AuxInputAux), false);
            }
        }

        private bool HasAnyNodeWithMaxCurrent(IEnumerable<Node> nodes)
        {
            return nodes.Any(n =>
                                    HasMaxCurrent(n)
            );
        }

        /// <summary>
        /// A MaxAlarm of zero or less counts as having no max current.
        /// </summary>
        private bool HasMaxCurrent(Node node)
        {
            return node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty).AuxLine.CurrentDetails.MaxAlarm > decimal.Zero;
        }

        /// <summary>
        /// Errors from this check attach to the loop's aux alarm or inrush property. Inrush is
        /// checked only when alarm is within the limit.
        /// </summary>
        private void CheckLsnAuxLimitsForCurrentConsumption(Node loop, AuxCalculationInfo auxCalculationInfo, PowerSchemeCurrent aux)
        {
            if (!EnsureLimit(loop, aux.Alarm, new ErrorInfo(_maxAuxAlarmCurrent, auxCalculationInfo.AlarmProperty,
                FireModelDefinitions.MaxAuxCurrentProperty, _resourcesAuxAlarmExceeded, auxCalculationInfo.AuxInputAux), true))
            {
                EnsureLimit(loop, aux.Inrush, new ErrorInfo(_maxAuxAlarmCurrent, auxCalculationInfo.InrushProperty,
                 FireModelDefinitions.MaxAuxCurrentProperty, _resourcesAuxInrushExceeded, auxCalculationInfo.AuxInputAux), true);
            }
        }

        /// <summary>
        /// The limit is reduced by the loop buffer percentage. A maximum of 500 with a buffer of 10
        /// gives 500 × 90 / 100 = 450. A buffer of 0 leaves it unchanged, and a buffer of 100 gives
        /// 0. The divisor 100m keeps the division in decimal.
        /// </summary>
        private decimal GetLsnLimit(Node loop, int maxCurrentAttribute, string maxCurrentProperty)
        {
            var max = GetMaxCurrentByCurrentType(loop, maxCurrentAttribute);
            var loopBuffer = loop.PropertyBag.GetProperty<int>(FireModelDefinitions.LoopBufferProperty);
            max = max * (100 - loopBuffer) / 100m;
            // When a property name is given, the reduced limit is written to the loop on every
            // check, pass or fail.
            if (maxCurrentProperty != null)
            {
                loop.PropertyBag.SetProperty(maxCurrentProperty, max);
            }
            return max;
        }

        private decimal GetMaxCurrentByCurrentType(Node loop, int maxCurrentAttribute)
        {
            // If the attribute is missing, the fallback is 0, so any positive current exceeds the
            // limit.
            var max = _modelHelper.GetAttributeWithFallback(loop.ProductInfo, maxCurrentAttribute, 0m);
            // On a classic loop only the alarm and standby limits come from the classic-loop
            // provider; the aux limit always uses the product attribute.
            if (loop.PropertyBag.GetProperty<bool>(FireModelDefinitions.SwitchToClassicLoopProperty))
            {
                if (maxCurrentAttribute == _maxAlarmCurrent)
                {
                    max = _classicLoopDataProvider.GetMaxAlarmCurrent(loop);
                }
                else if (maxCurrentAttribute == _maxStandbyCurrent)
                {
                    max = _classicLoopDataProvider.GetMaxStandbyCurrent(loop);
                }
            }
            return max;
        }

        /// <summary>
        /// Bundles what one limit check needs: where the limit comes from, which properties receive
        /// the error and the limit, and the message format.
        /// </summary>
        private class ErrorInfo
        {
            public int MaxCurrentAttribute { get; set; }

            /// <summary>
            /// Null when the check has no UI property, as in the peak and max-alarm checks.
            /// </summary>
            public string CurrentProperty { get; set; }

            /// <summary>
            /// Null means the computed limit is not stored on the loop.
            /// </summary>
            public string MaxCurrentProperty { get; set; }

            public string ResourceString { get; set; }

            public string AuxName { get; set; }

            public ErrorInfo(int maxCurrentAttribute, string currentProperty, string maxCurrentProperty, string resourceString, string auxName)
            {
                MaxCurrentAttribute = maxCurrentAttribute;
                CurrentProperty = currentProperty;
                MaxCurrentProperty = maxCurrentProperty;
                ResourceString = resourceString;
                AuxName = auxName;
            }
        }
    }
}
