/*
 * Static helpers for aux power planning. GetList builds per-node consumer records from the
 * calculator's aux-line output, and GetTimes scales alarm and standby times by a battery-buffer
 * safety factor. SetAssignments writes each consumer's feeding source and aux output to its
 * property bag. GetTempInrushOverride adjusts stored inrush by attribute overrides. Currents must
 * already be calculated, and SetAssignments needs sources whose Auxs hold assigned consumers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    class AuxHelper
    {
        public static readonly decimal BcmMax = 6000;

        public static readonly decimal BcmAuxMax = 2800;
        public static readonly decimal BatteryCapacityToCurrentFactor = 18;

        public static readonly decimal FPP3000Max = 5000;
        public static readonly decimal FPP300Out1Max = 5000;
        public static readonly decimal FPP3000Aux1To6Max = 500;
        public const int BcmMaxQuantity = 8;

        /// <summary>
        /// EMEA limit of time to active safety factor in BATPLAN WS8.
        /// </summary>
        public const int LimitOfStandByTimeToActiveSafetyFactor = 24;
        /// <summary>
        /// These are the multipliers GetSafetyFactor returns, and GetTimes scales both times by one
        /// of them.
        /// </summary>
        private static readonly decimal NoSafetyFactor = 1;
        private static readonly decimal SafetyFactorDefined = (decimal)1.25;

        /// <summary>
        /// Builds one AuxConsumer per node from three values: the node's total aux-line current,
        /// that current divided by Count as one unit's share, and the zone of the nearest scoped
        /// parent or the node itself. SingleMaxInrushAlarm takes the larger per-unit value. For
        /// example, Count 3 with an alarm of 300 and an inrush of 450 gives 100 and 150, so 150.
        /// </summary>
        public static List<AuxConsumer> GetList(IEnumerable<Node> nodes, IModelHelper modelHelper, PowerSchemeCalculator powerSchemeCalculator)
        {
            return nodes.Select(n =>
            {
                PowerSchemeCurrent current = powerSchemeCalculator.GetOutputCurrent(n).AuxLine;
                PowerSchemeCurrent n_current = current / n.Count;
                string zone = modelHelper.GetScopedParentOrSelf(n).PropertyBag.GetProperty<string>(FireModelDefinitions.ZoneUserDefinedProperty);
                return new AuxConsumer
                {
                    Zone = zone,
                    Current = current,
                    Node = n,
                    SingleCurrent = n_current,
                    SingleMaxInrushAlarm = Math.Max(n_current.Alarm, n_current.Inrush),
                };
            }).ToList();
        }

        /// <summary>
        /// Alarm time is divided by 60 and standby time is taken as is, then both are multiplied by
        /// the safety factor. For example, alarm 30 and standby 72 with a buffer battery give 0.625
        /// and 90. Both properties must hold boxed ints or the casts throw.
        /// </summary>
        public static void GetTimes(Node panel, out decimal alarmTime, out decimal standbyTime)
        {
            alarmTime = (int)panel.PropertyBag.GetProperty(FireModelDefinitions.AlarmTimeProperty) / new decimal(60);
            standbyTime = (int)panel.PropertyBag.GetProperty(FireModelDefinitions.StandbyTimeProperty);

            var safetyFactor = GetSafetyFactor(panel);

            alarmTime *= safetyFactor;
            standbyTime *= safetyFactor;
        }

        /// <summary>
        /// Flattens sources to one row per source, aux output and consumer node, counting how often
        /// the node appears in that aux's Assigned list. It then groups the rows by node and stores
        /// one AuxProviderInfo per feeding aux, with 1-based source and aux numbers. Nodes on no
        /// aux are not written and keep any earlier value.
        /// </summary>
        public static void SetAssignments<T>(IEnumerable<T> sources, string sourceName) where T : IAuxSourceRepresentation
        {
            sources.Select((s, i) => new
                {
                    source = s,
                    idx = i
                })
                .SelectMany(s => { return s.source.Auxs.Select((a, i) => new { aux = a, idx = i }); }, (s, a) => new { s.source, s.idx, aux = a, })
                .SelectMany(s => s.aux.aux.Assigned
                                    .GroupBy(t => t.Node)
                                    .Select(r => new { node = r.Key, count = r.Count() }),
                            (s, a) => new { s.source, sourceidx = s.idx, s.aux, consumer = a.node, a.count })
                .ToList()
                .GroupBy(s => s.consumer)
                .ForEach(s =>
                {
                    // For example, a node listed twice on the second aux of the first source gets
                    // AuxProviderInfo(1, sourceName, "2", 2).
                    s.Key.PropertyBag.SetProperty(FireModelDefinitions.AuxAssignments, new AuxAssignments(s.Select(r => new AuxProviderInfo(r.sourceidx + 1, sourceName, (r.aux.idx + 1).ToString(), r.count)), null));
                });
        }

        /// <summary>
        /// Adds up, for each child carrying the override attribute, the stored temporary inrush
        /// minus override × Count. For example, override 8, Count 2 and stored 30 add 14. Children
        /// without the attribute add nothing, and a failed parse counts the override as 0.
        /// </summary>
        internal static decimal GetTempInrushOverride(AuxConsumer auxConsumer, IModelHelper modelHelper)
        {
            decimal temporaryInrushOverride;
            int inrushCurrentOverrideAttributeId = modelHelper.GetAttributeId(FireModelDefinitions.InrushCurrentOverrideAttribute);
            IEnumerable<Node> children = modelHelper.GetChildren(auxConsumer.Node);
            temporaryInrushOverride = default(decimal);
            children.ForEach((Action<Node>)delegate (Node p)
            {
                double temporaryAttributeOverrideValue;
                if (p.ProductInfo.Attributes.TryGet(inrushCurrentOverrideAttributeId, out temporaryAttributeOverrideValue))
                {
                    decimal convertedValue;
                    decimal.TryParse(temporaryAttributeOverrideValue.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out convertedValue); // conversion using double made some conversion issues like 8,0 into 8.00000001. Using decimal fixed that
                    decimal temporaryInrushOverrideSum = convertedValue * (decimal)p.Count;
                    PowerSchemeCurrentData powerSchemeCurrentData = p.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty);
                    temporaryInrushOverride += powerSchemeCurrentData.AuxLine.CurrentDetails.TemporaryInrush - temporaryInrushOverrideSum;
                }
            });
            return temporaryInrushOverride;
        }

        private static decimal GetSafetyFactor(Node panel)
        {
            // Should be 1.25, if battery for emergency power source (buffer) has been selected, 
            // else 1 if not.
            bool buffered = (bool)panel.PropertyBag.GetProperty(FireModelDefinitions.BatteryBufferProperty);
            if (!buffered)
            {
                return NoSafetyFactor;
            }

            return SafetyFactorDefined;
        }
    }
}
