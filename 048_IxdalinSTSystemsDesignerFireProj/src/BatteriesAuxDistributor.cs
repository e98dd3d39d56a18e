/*
 * Searches for a BCM layout that can power a set of auxiliary consumers within current and
 * capacity budgets. Distribute tries BCM counts upward from bcmRequired and, for each count, an
 * increasing number of double-battery BCMs. For each combination it builds fresh BCMs with
 * CreateBcms and passes them to FindSolutionFF, a first-fit pass over every consumer unit. Added
 * subtracts from the BCM and aux-output budgets as units are placed, so those objects carry state
 * through the whole pass. The first layout that places every unit is returned, otherwise null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

// ReSharper disable InconsistentNaming

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class BatteriesAuxDistributor
    {
        /// <summary>
        /// Also used as the number of aux outputs per BCM in FindSolutionFF and as the capacity
        /// multiplier for a double-battery BCM.
        /// </summary>
        private const int NumberBatteriesDoubleBCM = 2;
        private const int MaxNumberOfBatteries = 8;

        private readonly IModelHelper _modelHelper;
        private readonly ILocalizedRules _localizedRules;
        private readonly DedicationHelper _dedicationHelper;
        /// <summary>
        /// Resolved once here; UniqueProductsMixed reads this attribute from each consumer's
        /// product.
        /// </summary>
        private readonly int _notAllowedAuxMixAttributeId;
        private readonly PowerSchemeCalculator _powerSchemeCalculator;
        private readonly PeakCurrentHandler _peakCurrentHandler;

        public BatteriesAuxDistributor(IModelHelper modelHelper, ILocalizedRules localizedRules, DedicationHelper dedicationHelper, PowerSchemeCalculator powerSchemeCalculator, PeakCurrentHandler peakCurrentHandler)
        {
            // Only modelHelper is checked; the other dependencies are stored as given.
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            this._modelHelper = modelHelper;
            this._localizedRules = localizedRules;
            this._dedicationHelper = dedicationHelper;
            this._powerSchemeCalculator = powerSchemeCalculator;
            this._peakCurrentHandler = peakCurrentHandler;
            this._notAllowedAuxMixAttributeId = modelHelper.GetAttributeId(FireModelDefinitions.NotAllowedAuxMixAttribute);
        }

        public BcmRepresentation[] Distribute(List<AuxConsumer> auxConsumers,
            PowerSchemeCurrent railCurrent, decimal alarmTime, decimal standbyTime, decimal batteryCapacity, int bcmRequired,
            PowerSchemeCurrent bcmCurrent)
        {
            // Groups consumers by zone and orders each zone by descending alarm current, so the
            // first-fit pass places the largest loads while budgets are widest.
            var zones = auxConsumers.GroupBy(s => s.Zone).ToDictionary(s => s.Key, s => s.ToArray())
                .ToDictionary(s => s.Key, s => s.Value.OrderByDescending(r => r.SingleCurrent.Alarm).ToArray());

            var numberOfDevicesLoad = railCurrent.Alarm * alarmTime + railCurrent.Standby * standbyTime;
            var bcmCurrentLoad = bcmCurrent.Alarm * alarmTime + bcmCurrent.Standby * standbyTime;
            if (bcmRequired <= MaxNumberOfBatteries) // more batteries is not possible
            {
                // For example, a capacity of 3600 gives a charge allowance of 200, which is
                // deducted once per battery from each BCM's current limit.
                var chargeCurrentLimit = batteryCapacity / 18;

                // try to find a solution if at least 7-bcmRequired BCMs fed from V-LINE (in this case 7 is max number of BCM)
                for (int bcms = bcmRequired; bcms < 8; bcms++)
                {
                    // Division binds first: the larger of the rail alarm and inrush currents is
                    // split across the BCMs, then the BCM's own alarm current is subtracted, e.g.
                    // 6000 - 900/3 - 100 = 5600, leaving 5400 single and 5200 double with an
                    // allowance of 200.
                    var batteryLimit = 6000 - Math.Max(railCurrent.Alarm, railCurrent.Inrush) /
                        bcms - bcmCurrent.Alarm; // BCM Limit is 6000 minus Fire panel Limit (Note: this chargeLimit is used only once on creation)
                    var batteryLimitChargingLimit = batteryLimit - chargeCurrentLimit;
                    var batteryLimitChargingLimitDouble = batteryLimit - new decimal(NumberBatteriesDoubleBCM) * chargeCurrentLimit;

                    decimal[] batteryLimitChargingLimits = { batteryLimitChargingLimit, batteryLimitChargingLimitDouble };

                    for (int doubleBcms = 0; doubleBcms <= bcms; doubleBcms++)
                    {
                        // Each double BCM counts as an extra battery sharing the rail load; with
                        // load 1200, three BCMs and one double BCM, the divisor is 4, giving 300.
                        var reduceForLoadPerBattery = numberOfDevicesLoad / (bcms + doubleBcms); // reduce for number of devices

                        var batteryCapacityLimit = batteryCapacity - reduceForLoadPerBattery - bcmCurrentLoad;
                        // A double BCM gets twice the battery capacity but subtracts its own load
                        // only once; with capacity 3600 and BCM load 100, this gives 3200 for a
                        // single BCM and 6500 for a double one.
                        var batteryCapacityLimitDouble = NumberBatteriesDoubleBCM * (batteryCapacity - reduceForLoadPerBattery) - bcmCurrentLoad;

                        decimal[] batteryCapacityLimits = { batteryCapacityLimit, batteryCapacityLimitDouble };

                        // [CREATION PHASE] Create collection of BCMs
                        var bcmList = CreateBcms(bcms, doubleBcms, batteryLimitChargingLimits,
                            batteryCapacityLimits);

                        // at least one limit is negative
                        if (bcmList.Any(s => s.CapacityLimit < decimal.Zero || s.OverallLimit < decimal.Zero))
                        {
                            // A negative budget means this combination cannot work, so the next
                            // double count is tried.
                            continue;
                        }

                        if (FindSolutionFF(bcmList, zones, alarmTime, standbyTime))
                        {
                            // The returned BCMs hold the assigned consumers; lists from failed
                            // attempts are dropped, so their partial assignments never reach the
                            // next try.
                            return bcmList;
                        }
                    }
                }
            }

            // Reached when bcmRequired exceeds the maximum or no count from bcmRequired up to 7
            // fits; with bcmRequired of 8 the outer loop does not run at all.
            return null;
        }

        private bool FindSolutionFF(BcmRepresentation[] bcmList, Dictionary<string, AuxConsumer[]> zones, decimal alarmTime, decimal standbyTime)
        {
            foreach (var keyValuePair in zones)
            {
                foreach (var element in keyValuePair.Value)
                {
                    // Each consumer stands for Node.Count units, and each unit is placed
                    // separately on the first output that accepts it.
                    for (int i = 0; i < element.Node.Count; i++)
                    {
                        var added = false;
                        for (int j = 0; j < bcmList.Length && !added; j++)
                        {
                            var bcm = bcmList[j];
                            for (int k = 0; k < NumberBatteriesDoubleBCM && !added; k++)
                            {
                                if (Added(element, bcm, bcm.Auxs[k], alarmTime, standbyTime))
                                {
                                    added = true;
                                }
                            }
                        }

                        if (!added)
                        {
                            // One unplaceable unit fails the whole layout; budgets already
                            // consumed on bcmList stay changed.
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Budgets are changed only after every check passes, so a false return leaves bcm and
        /// auxItem untouched.
        /// </summary>
        private bool Added(AuxConsumer element, BcmRepresentation bcm, AuxRepresentation auxItem, decimal alarmTime, decimal standbyTime)
        {
            // first check dependencies
            if (!IsPossibleAddElementByNorm(element, auxItem))
            {
                return false;
            }

            if (this.UniqueProductsMixed(element, auxItem))
            {
                return false;
            }

            //use temporary inrush when the node is affected, otherwise use default peak current inrush 
            var tempInrush = this.GetTemporaryInrushCurrent(element);
            var inrushLimit = tempInrush > decimal.Zero ? tempInrush : element.SingleMaxInrushAlarm;

            // A null zone marks an output with nothing assigned yet; the first consumer claims it
            // for its zone, and after that only consumers of the same zone fit.
            if (auxItem.Zone == element.Zone || auxItem.Zone == null)
            {
                // The BCM budget is always reduced by the single max inrush, while the aux output
                // is reduced by the possibly overridden temporary inrush.
                if (bcm.OverallLimit >= element.SingleMaxInrushAlarm &&
                    auxItem.Limit >= inrushLimit)
                {
                    var sumLimit = alarmTime * element.SingleCurrent.Alarm + standbyTime * element.SingleCurrent.Standby;
                    if (bcm.CapacityLimit >= sumLimit)
                    {
                        bcm.CapacityLimit -= sumLimit;
                        bcm.OverallLimit -= element.SingleMaxInrushAlarm;
                        auxItem.Zone = element.Zone;
                        auxItem.Limit -= inrushLimit;
                        auxItem.Assigned.Add(element);
                        return true;
                    }
                }
            }

            return false;
        }

        private decimal GetTemporaryInrushCurrent(AuxConsumer element)
        {
            var peakCurrentOfOverride = AuxHelper.GetTempInrushOverride(element, _modelHelper);
            // A result of zero or less makes Added fall back to the consumer's single max inrush.
            return this._powerSchemeCalculator.GetOutputCurrent(element.Node).AuxLine.CurrentDetails.TemporaryInrush - peakCurrentOfOverride;
        }

        private BcmRepresentation[] CreateBcms(int bcms, int doubleBcms, decimal[] batteryLimitChargingLimit,
            decimal[] batteryCapacityLimit)
        {
            // Repeat only supplies bcms elements; the index sets the type, so the first doubleBcms
            // entries are double BCMs using index 1 of both limit arrays, e.g. bcms 3 and
            // doubleBcms 1 give one double BCM then two single ones.
            return Enumerable.Repeat(1, bcms).Select((_, i) =>
            {
                var number = i < doubleBcms ? 1 : 0;
                var bcm = new BcmRepresentation
                {
                    CapacityLimit = batteryCapacityLimit[number],
                    OverallLimit = batteryLimitChargingLimit[number],
                    DoubleBattery = i < doubleBcms
                };

                // Both aux outputs start with a fixed limit of 2800, which Added reduces by each
                // placed unit's inrush.
                bcm.Auxs[0].Limit = new decimal(2800);
                bcm.Auxs[1].Limit = new decimal(2800);

                return bcm;
            }).ToArray();
        }

        private bool IsPossibleAddElementByNorm(AuxConsumer element, AuxRepresentation auxItem)
        {
            if (this._localizedRules.IsValid("Vde0833_Dedication"))
            {
                var dedicationGroup = this._dedicationHelper.GetDedicationGroup(element.Node, true);
                // The dedication group value also caps the count: with group 2 an output holds at
                // most two consumers, all of group 2; -1 removes the cap but still requires
                // matching groups.
                if (auxItem.Assigned.Any(c => this._dedicationHelper.GetDedicationGroup(c.Node, true) != dedicationGroup) ||
                    dedicationGroup != -1 && auxItem.Assigned.Count >= dedicationGroup)
                {
                    return false;
                }
            }

            return true;
        }

        private bool UniqueProductsMixed(AuxConsumer element, AuxRepresentation auxItem)
        {
            // A consumer without the attribute can share any output.
            if (!element.Node.ProductInfo.Attributes.TryGet(this._notAllowedAuxMixAttributeId, out int currentMixGroup))
            {
                return false;
            }

            // Blocks the output when an already assigned consumer has the same mix group value as
            // this one.
            return auxItem.Assigned.Any(assigned =>
                assigned.Node.ProductInfo.Attributes.TryGet(this._notAllowedAuxMixAttributeId,
                    out int assignedMixGroup) && assignedMixGroup == currentMixGroup);
        }
    }
}
