/*
 * Distributes auxiliary power consumers over fire power supply units (FPPs) attached to a panel,
 * then brings the model's FPP nodes, their transponder/loop nodes and their output nodes in line
 * with that distribution. Property and connection change handlers queue the affected panel on the
 * pipeline calculator, and the pipeline later calls RecalculateInternal for it.
 * RecalculateInternal clears this calculator's old errors, collects the consumers, packs them per
 * zone into representations with first-fit placement, and then applies the result by index to the
 * configured FPP nodes. Subclasses supply the product-specific parts: names, the representation
 * factory, TI creation, interface setup and peak properties.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal abstract class FppCalculator : FppCalculatorBase
    {
        /// <summary>
        /// Shared with subclasses; also used here to find the power-up connections whose nodes
        /// become the aux consumers.
        /// </summary>
        protected readonly PowerSchemeDataService _powerSchemeDataService;
        /// <summary>
        /// Interface ids are looked up by name once, in the constructor, and reused for every
        /// recalculation.
        /// </summary>
        private readonly int _panelToSystemId;
        private readonly int _lineModulesToPanelInterfaceId;
        private readonly PeakCurrentHandler _peakCurrentHandler;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IProductNameHander _productNameHander;
        private readonly DedicationHelper _dedicationHelper;
        private readonly PowerSchemeCalculator _powerSchemeCalculator;
        private readonly IRuntime _runtime;

        protected abstract string CalculatorName { get; }

        protected abstract string AuxPowerName { get; }

        protected abstract string AuxPowerText { get; }

        protected abstract string AuxPowerProviderName { get; }

        protected abstract string AuxPowerOutputProviderName { get; }

        protected FppCalculator(IRuntime runtime, IModelHelper modelHelper, IRuntimeHelper runtimeHelper, IModelErrorRegister modelErrorRegister, ILocalizedRules localizedRules, IProductNameHander productNameHander, DedicationHelper dedicationHelper, PowerSchemeCalculator powerSchemeCalculator, PowerSchemeDataService powerSchemeDataService, PeakCurrentHandler peakCurrentHandler)
          : base(modelHelper, runtimeHelper, localizedRules)
        {
            _modelErrorRegister = modelErrorRegister;
            _runtime = runtime;
            _productNameHander = productNameHander;
            _dedicationHelper = dedicationHelper;
            _powerSchemeCalculator = powerSchemeCalculator;
            _powerSchemeDataService = powerSchemeDataService;
            _peakCurrentHandler = peakCurrentHandler;
            // The panel-to-system id is used both to enumerate all panels on the root and to tell
            // whether a changed node is a panel.
            _panelToSystemId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
            _lineModulesToPanelInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.LineModulesToPanel);
            FppTIModuleToLoopId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.FppTIModuleToLoopInterface);
        }

        /// <summary>
        /// Routes a property change to a recalculation or a property sync. A country change queues
        /// every panel on the root. A change on a panel queues that panel. A change on an FPP node
        /// with a non-null old value copies the panel's matching value back onto it.
        /// </summary>
        protected void PropertyChanged(
          RuntimeChangeProperty change,
          IPipelineCalculator calculator,
          SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            switch (change.PropertyId)
            {
                case "ProjectCountry":
                    _runtime.Root.Connections[_panelToSystemId].Nodes.ForEach(panel => _runtime.AddToPipeline(calculator, panel));
                    break;
                default:
                    InterfaceInfo interfaceInfo;
                    // A node whose panel-to-system interface points down is treated as the panel,
                    // so the whole panel is queued rather than handled here.
                    if (change.Node.ProductInfo.Interfaces.TryGetValue(_panelToSystemId, out interfaceInfo) && interfaceInfo.IsDownDirection)
                    {
                        _runtime.AddToPipeline(calculator, change.Node);
                        break;
                    }

                    // A null old value is skipped, so the first assignment of a property on an FPP
                    // is not overwritten from the panel.
                    if (change.Node.ProductInfo.DownInterfaces.Any<InterfaceInfo>(i => i.Id == FppToPanelId) && change.OldValue != null)
                    {
                        UpdateFppProperties(change);
                        break;
                    }

                    break;
            }
        }

        /// <summary>
        /// Only connection changes on loop nodes matter, because loops decide where TIs are
        /// attached; the remote end is queued for recalculation. If no loop product ids are set,
        /// nothing is queued.
        /// </summary>
        protected void ConnectionChanged(
          RuntimeChangeConnection change,
          IPipelineCalculator calculator,
          SearchContext ctx)
        {
            if (LoopProductIds == null || !IsLoop(change.Node))
                return;
            _runtime.AddToPipeline(calculator, change.RemoteNode);
        }

        protected abstract void InitializeInterfaceInfo(Node hub, Node panel);

        /// <summary>
        /// Queues the aux supply's parent inside a transaction and returns zero at once; the real
        /// currents are only produced when the pipeline later runs.
        /// </summary>
        protected PowerSchemeCurrentData AddPipeline(
          Node auxSupply,
          IPipelineCalculator calculator)
        {
            Node parentOrTemp = _modelHelper.GetParentOrTemp(auxSupply);
            _runtime.DoTransactionInCurrent(s => s.AddPipeline(calculator, parentOrTemp), nameof(AddPipeline));
            return PowerSchemeCurrentData.Zero;
        }

        /// <summary>
        /// If the panel has no FPP power node, the method returns after clearing errors and leaves
        /// the FPP nodes untouched. If there are no consumers, or no loops, the representation list
        /// stays empty, so ApplyChanges removes every configured FPP while peak currents are still
        /// saved.
        /// </summary>
        protected void RecalculateInternal(Node panel, SearchContext context)
        {
            // Errors this calculator registered on children in an earlier pass are removed first,
            // so problems that have since been fixed do not stay visible.
            UnregisterElementErros(panel);

            Node fppPowerNode = panel.Connections[this.FppPowerOfPanelId].Nodes.FirstOrDefault<Node>();
            ObservableCollection<Node> nodes = panel.Connections[FppToPanelId].Nodes;
            if (fppPowerNode != null)
            {
                InitializeInterfaceInfo(fppPowerNode, panel);

                List<AuxConsumer> consumers = AuxHelper.GetList(_powerSchemeDataService.GetPowerUpConnections(fppPowerNode).SelectMany(s => s.Nodes), _modelHelper, _powerSchemeCalculator);
                List<IFppRepresentation> representationList = new List<IFppRepresentation>();
                List<Node> loops;
                if (consumers.Count > 0 && GetLoops(panel, out loops))
                {
                    // The integer capacity property is scaled by 1000 before use, so a value of 24
                    // gives a starting capacity budget of 24000 for every new representation.
                    decimal batteryCapacity = (decimal)panel.PropertyBag.GetProperty<int>(FireModelDefinitions.LargeBatteryCapacityProperty) * new decimal(1000);
                    decimal alarmTime;
                    decimal standbyTime;
                    AuxHelper.GetTimes(panel, out alarmTime, out standbyTime);
                    // Consumers are grouped by zone and packed separately, so one representation
                    // never mixes zones; each zone starts with its own first representation.
                    foreach (KeyValuePair<string, AuxConsumer[]> pair in consumers.GroupBy(s => s.Zone).ToDictionary(s => s.Key, s => s.ToArray()))
                    {
                        List<IFppRepresentation> zoneDistribution = GetDistribution(panel, pair, batteryCapacity, alarmTime, standbyTime);
                        // Each representation is matched to one of the panel's loops before the
                        // representations are applied to nodes.
                        zoneDistribution.ForEach(s => FindLoop(s, loops));
                        representationList.AddRange(zoneDistribution);
                    }
                }

                _peakCurrentHandler.CalcAndSaveAuxIncPeakCurrent(panel, consumers, GetPeakProperties());
                ApplyChanges(nodes.ToList(), representationList, panel, context);
                // The FPP list is read from the panel again, because ApplyChanges may have created
                // or removed FPP nodes.
                EnsureBatteries(panel.Connections[FppToPanelId].Nodes.ToList(), context);
            }
        }

        protected abstract void CreateTI(Node fpp, IFppRepresentation loop, SearchContext ctx);

        /// <summary>
        /// Matches errors by SourceId equal to CalculatorName, so errors registered by other
        /// calculators on the same children are left in place.
        /// </summary>
        private void UnregisterElementErros(Node panel) => _modelHelper.GetChildren(panel).Where(x => x.Errors.ErrorsList.Any(e => e.SourceId == CalculatorName)).ForEach(item => _modelErrorRegister.Unregister(item, CalculatorName));

        /// <summary>
        /// First-fit packing. Each instance of a consumer (element.Node.Count of them) is tried
        /// against the existing representations in order, and on each one against its outputs in
        /// order. The first output whose limits accept it keeps it. If none does, a new
        /// representation is appended and the instance is tried on its first output. If even that
        /// fails, an error is raised, but the new, empty representation stays in the list. For
        /// example, a node with Count 3 whose instances each fit on one output until that output's
        /// limit runs out fills the first output, then moves on to the next.
        /// </summary>
        private List<IFppRepresentation> GetDistribution(
          Node panel,
          KeyValuePair<string, AuxConsumer[]> pair,
          decimal batteryCapacity,
          decimal alarmTime,
          decimal standbyTime)
        {
            AuxConsumer[] source = pair.Value;
            string zone = pair.Key;
            List<IFppRepresentation> distribution = new List<IFppRepresentation>();
            // One representation is always created up front, so a zone with consumers yields at
            // least one FPP.
            distribution.Add(NewRepresentation(batteryCapacity, alarmTime, standbyTime, zone));
            foreach (AuxConsumer element in source)
            {
                for (int instance = 0; instance < element.Node.Count; ++instance)
                {
                    bool placed = false;
                    for (int unitIndex = 0; unitIndex < distribution.Count && !placed; ++unitIndex)
                    {
                        for (int outputIndex = 0; outputIndex < distribution[0].Auxs.Length && !placed; ++outputIndex)
                        {
                            if (Added(element, distribution[unitIndex], distribution[unitIndex].Auxs[outputIndex], alarmTime, standbyTime))
                                placed = true;
                        }
                    }

                    if (!placed)
                    {
                        IFppRepresentation representation = NewRepresentation(batteryCapacity, alarmTime, standbyTime, zone);
                        distribution.Add(representation);
                        if (!Added(element, representation, representation.Auxs[0], alarmTime, standbyTime))
                            RaiseLimitError(panel, element, representation);
                    }
                }
            }

            return distribution;
        }

        /// <summary>
        /// Pairs configured FPP nodes with computed representations by index. With 3 nodes and 2
        /// representations, index 2 has no representation, so the third node is removed. With 1
        /// node and 2 representations, index 1 creates a new FPP together with its TI. Because the
        /// count is the maximum of the two, a missing representation always sits opposite an
        /// existing node.
        /// </summary>
        private void ApplyChanges(
          List<Node> configured,
          List<IFppRepresentation> fpps,
          Node panel,
          SearchContext ctx)
        {
            int pairCount = Math.Max(configured.Count, fpps.Count);
            for (int q = 0; q < pairCount; ++q)
            {
                Node node = q < configured.Count ? configured[q] : (Node)null;
                IFppRepresentation fpp;
                if ((fpp = q < fpps.Count ? fpps[q] : (IFppRepresentation)null) == null)
                {
                    RemoveFPP(node, ctx);
                }
                else
                {
                    if (node == null)
                    {
                        node = CreateFPP(panel, ctx);
                        CreateTI(node, fpp, ctx);
                    }
                    else
                    {
                        Node ti = GetTI(node);
                        if (ti != null)
                        {
                            // The TI is rebuilt when its loop no longer matches the
                            // representation's loop. For Fpp3000Representation it is rebuilt on
                            // every pass.
                            if (GetLoop(ti) != fpp.Loop || fpp is Fpp3000Representation)
                            {
                                _runtimeHelper.Remove(GetTI(node), ctx);
                                CreateTI(node, fpp, ctx);
                            }

                        }
                        else
                        {
                            CreateTI(node, fpp, ctx);
                        }
                    }

                    UpdateFPPNodeAndCreateFPPOutputs(panel, q, node, fpp, ctx);
                }
            }

            // Runs after all nodes are updated, so assignments cover the whole representation
            // list, including representations whose nodes were just created.
            AuxHelper.SetAssignments(fpps, AuxPowerName);
        }

        protected abstract IFppRepresentation NewRepresentation(
          decimal batteryCapacity,
          decimal alarmTime,
          decimal standbyTime,
          string zone);

        /// <summary>
        /// The FPP node is named from AuxPowerProviderName and its one-based index, such as
        /// "&lt;provider&gt; 2" for index 1. Its battery capacity follows the panel's large
        /// capacity only when the panel uses the large battery size; otherwise it takes the
        /// property's default value.
        /// </summary>
        private void UpdateFPPNodeAndCreateFPPOutputs(Node panel, int q, Node node, IFppRepresentation fpp, SearchContext ctx)
        {
            if (fpp == null)
                return;
            AuxProviderInfo auxProviderInfo = new AuxProviderInfo(q + 1, AuxPowerName, (string)null, 0);
            SetAssignments(fpp, node, q, ctx);
            node.PropertyBag.SetProperty("GivenName", string.Format("{0} {1}", AuxPowerProviderName, q + 1));
            node.PropertyBag.SetProperty(FireModelDefinitions.BatterySizeProperty, FireModelDefinitions.LargeBatterySizeValue);
            node.PropertyBag.SetProperty(FireModelDefinitions.BatteryCapacityProperty, panel.PropertyBag.GetProperty<string>(FireModelDefinitions.BatterySizeProperty) == FireModelDefinitions.LargeBatterySizeValue ? panel.PropertyBag.GetProperty(FireModelDefinitions.LargeBatteryCapacityProperty) : panel.PropertyBag.GetPropertyDefinitions().Where<PropertyDefinition>(d => d.PropertyId == FireModelDefinitions.LargeBatteryCapacityProperty).Select<PropertyDefinition, object>(d => d.DefaultValueProvider.GetDefaultValue(panel, d)).FirstOrDefault<object>());
            node.PropertyBag.SetProperty(FireModelDefinitions.StandbyTimeProperty, panel.PropertyBag.GetProperty(FireModelDefinitions.StandbyTimeProperty));
            node.PropertyBag.SetProperty(FireModelDefinitions.AlarmTimeProperty, panel.PropertyBag.GetProperty(FireModelDefinitions.AlarmTimeProperty));
        }

        /// <summary>
        /// Output nodes are matched to the representation's outputs by position. Surplus nodes are
        /// removed from the end until their count equals the number of outputs holding at least one
        /// consumer, and missing ones are created from the first product allowed on the output
        /// interface.
        /// </summary>
        private void SetAssignments(
          IFppRepresentation fpp,
          Node node,
          int fppIdx,
          SearchContext context)
        {
            InterfaceInfo fppAuxOutputToFpp = FppProduct.Interfaces[FppAuxOutputToFppId];
            ObservableCollection<Node> outputNodes = node.Connections[FppAuxOutputToFppId].Nodes;
            int usedOutputCount = fpp.Auxs.Where<AuxRepresentation>(a => a.Assigned.Any<AuxConsumer>()).Count<AuxRepresentation>();
            while (outputNodes.Count > usedOutputCount)
                _runtimeHelper.Remove(outputNodes.Last<Node>(), context);
            for (int index = 0; index < usedOutputCount; ++index)
            {
                Node outputNode = outputNodes.Count > index ? outputNodes[index] : _runtimeHelper.CreateNewAndConnect(fppAuxOutputToFpp.Products.First<ProductInfo>(), 1, fppAuxOutputToFpp, node, context);
                // Output nodes are marked as calculated, because their properties are set here
                // rather than by the user.
                outputNode.CalculatedNode = true;
                AuxProviderInfo auxProviderInfo = new AuxProviderInfo(fppIdx + 1, AuxPowerName, (index + 1).ToString(), 0);
                outputNode.PropertyBag.SetProperty(FireModelDefinitions.CalculatedName, auxProviderInfo);
                outputNode.PropertyBag.SetProperty("GivenName", string.Format("{0} {1} {2} {3}", AuxPowerProviderName, fppIdx + 1, AuxPowerOutputProviderName, index + 1));
                // Instances of the same node are folded into one entry with a count. Three
                // instances of one detector node on this output become a single consumer entry
                // with count 3.
                var list = fpp.Auxs[index].Assigned.GroupBy(s => s.Node).Select(s => new
                {
                    Node = s.Key,
                    Count = s.Count<AuxConsumer>()
                }).ToList();
                AuxAssignments property = new AuxAssignments(null, list.Select(s => new AuxConsumerInfo(s.Node.ProductInfo.Id, s.Count)));
                outputNode.PropertyBag.SetProperty(FireModelDefinitions.AuxAssignments, property);
            }
        }

        /// <summary>
        /// The localized rule has the final say only when it rejects. A null result means the rule
        /// has no objection, and the current and capacity limits then decide.
        /// </summary>
        private bool Added(
          AuxConsumer element,
          IFppRepresentation fpp,
          AuxRepresentation fppAux,
          decimal alarmTime,
          decimal standbyTime)
        {
            bool? localizedRuleResult = CheckLocalizedRule(element, fppAux);
            return localizedRuleResult.HasValue ? localizedRuleResult.Value : CheckFppLimits(element, fpp, fppAux, alarmTime, standbyTime);
        }

        /// <summary>
        /// All three budgets must hold before anything is charged. With alarmTime 0.5, alarm
        /// current 100, standbyTime 72 and standby current 10, the battery draw is 50 + 720 = 770.
        /// The placement succeeds only if CapacityLimit is at least 770, OverallLimit covers
        /// SingleMaxInrushAlarm, and the output limit covers the output inrush. The three budgets
        /// are then reduced, and that is what later placements see.
        /// </summary>
        private bool CheckFppLimits(
          AuxConsumer element,
          IFppRepresentation fpp,
          AuxRepresentation fppAux,
          decimal alarmTime,
          decimal standbyTime)
        {
            decimal inrushCurrent = GetTemporaryInrushCurrent(element, fpp);
            // A temporary inrush of zero or less falls back to the consumer's maximum alarm inrush
            // for the output's charge.
            decimal outputInrushCurrent = inrushCurrent > 0M ? inrushCurrent : element.SingleMaxInrushAlarm;
            if (fpp.OverallLimit >= element.SingleMaxInrushAlarm && fppAux.Limit >= outputInrushCurrent)
            {
                decimal batteryDraw = alarmTime * element.SingleCurrent.Alarm + standbyTime * element.SingleCurrent.Standby;
                if (fpp.CapacityLimit >= batteryDraw)
                {
                    fpp.CapacityLimit -= batteryDraw;
                    fpp.OverallLimit -= element.SingleMaxInrushAlarm;
                    fppAux.Limit -= outputInrushCurrent;
                    fppAux.Assigned.Add(element);
                    return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Never returns true. It returns false when the output already holds a consumer of another
        /// dedication group, or when the group is not -1 and the output already holds at least that
        /// many consumers. Otherwise it returns null, including whenever the rule does not apply.
        /// </summary>
        private bool? CheckLocalizedRule(
          AuxConsumer element,
          AuxRepresentation fppAux)
        {
            if (LocalizedRuleApplies())
            {
                Node node = element.Node;
                int currentDedicationGroup = _dedicationHelper.GetDedicationGroup(node, true);
                if (fppAux.Assigned.Any<AuxConsumer>(c => _dedicationHelper.GetDedicationGroup(c.Node, true) != currentDedicationGroup) || currentDedicationGroup != -1 && fppAux.Assigned.Count >= currentDedicationGroup)
                    return new bool?(false);
            }

            return new bool?();
        }

        private decimal GetTemporaryInrushCurrent(AuxConsumer element, IFppRepresentation fpp)
        {
            // The override is subtracted only for representations whose runtime type name is
            // exactly Fpp5000Representation; every other type uses the full temporary inrush.
            decimal basicCurrentOffset = fpp.GetType().Name.Equals("Fpp5000Representation", StringComparison.Ordinal) ? AuxHelper.GetTempInrushOverride(element, _modelHelper) : 0.0M;
            return _powerSchemeCalculator.GetOutputCurrent(element.Node).AuxLine.CurrentDetails.TemporaryInrush - basicCurrentOffset;
        }

        /// <summary>
        /// Explains why a consumer did not fit even on an empty FPP output. The first three checks
        /// are exclusive and report alarm current including max, then peak, then inrush alone
        /// against the first output's limit. The temporary inrush check runs in addition to these.
        /// </summary>
        private void RaiseLimitError(Node panel, AuxConsumer element, IFppRepresentation fpp)
        {
            string fullName = _productNameHander.GetFullName(element.Node);
            AuxRepresentation auxRepresentation = fpp.Auxs[0];
            if (element.SingleCurrent.CurrentDetails.MaxAlarm > 0.0M && element.SingleMaxInrushAlarm + element.SingleCurrent.CurrentDetails.MaxAlarm > auxRepresentation.Limit)
                _modelErrorRegister.Register(element.Node, null, CalculatorName, string.Format(Resources.TotalAuxAlarmIncMaxAlarmCurrent, AuxPowerText, element.SingleMaxInrushAlarm + element.SingleCurrent.CurrentDetails.MaxAlarm, auxRepresentation.Limit, fullName));
            else if (element.SingleCurrent.CurrentDetails.PeakAlarm > 0.0M && element.SingleMaxInrushAlarm + element.SingleCurrent.CurrentDetails.PeakAlarm > auxRepresentation.Limit)
                _modelErrorRegister.Register(element.Node, null, CalculatorName, string.Format(Resources.TotalAuxAlarmIncMaxAlarmCurrent, AuxPowerText, element.SingleMaxInrushAlarm + element.SingleCurrent.CurrentDetails.PeakAlarm, auxRepresentation.Limit, fullName));
            else if (element.SingleMaxInrushAlarm > auxRepresentation.Limit)
                _modelErrorRegister.Register(element.Node, null, CalculatorName, string.Format(Resources.AuxLineExceedsCurrentLimit, AuxPowerText, element.SingleMaxInrushAlarm, auxRepresentation.Limit, fullName));
            decimal inrushCurrent = GetTemporaryInrushCurrent(element, fpp);
            if (inrushCurrent > auxRepresentation.Limit)
            {
                _modelErrorRegister.Register(element.Node, null, CalculatorName, string.Format(Resources.TotalInrushCurrentExceeded, inrushCurrent, auxRepresentation.Limit));
            }
            else
            {
                // When the consumer's inrush alone reaches the output limit, the current error is
                // treated as enough and no capacity error is added.
                if (element.SingleMaxInrushAlarm >= auxRepresentation.Limit)
                    return;
                _modelErrorRegister.Register(element.Node, null, CalculatorName, string.Format(Resources.AuxLineExceedsCapacityLimit, AuxPowerText, fullName));
            }
        }

        protected abstract AuxCalculationInfo GetPeakProperties();

        /// <summary>
        /// Loops are the panel's line modules that pass IsLoop. When there are none, an error
        /// naming the loop products in scope is registered on the panel, and the caller skips
        /// distribution.
        /// </summary>
        private bool GetLoops(Node panel, out List<Node> loops)
        {
            loops = panel.Connections[_lineModulesToPanelInterfaceId].Nodes.Where(s => IsLoop(s)).ToList();
            if (loops.Count == 0)
            {
                string commonName = _productNameHander.GetCommonName(_modelHelper.ScopedProducts.Where(s => LoopProductIds.Any(r => r == s.Id)), false);
                _modelErrorRegister.Register(panel, null, CalculatorName, string.Format(Resources.NoLoopsForFPP, commonName), ErrorTypes.Calculation, null, DistributionActionTypes.None);
            }
            return loops.Count > 0;
        }

        /// <summary>
        /// Keeps an FPP's properties equal to its panel's. Changes that already match the panel's
        /// value return early, so no transaction is written for them. A change to the large
        /// capacity is mapped to the FPP's battery capacity, using the same large-or-default choice
        /// as UpdateFPPNodeAndCreateFPPOutputs.
        /// </summary>
        private void UpdateFppProperties(RuntimeChangeProperty change)
        {
            Node parentOrTemp = _modelHelper.GetParentOrTemp(change.Node);
            if (change.PropertyId == FireModelDefinitions.LargeBatteryCapacityProperty)
            {
                object desiredCapacity = parentOrTemp.PropertyBag.GetProperty<string>(FireModelDefinitions.BatterySizeProperty) == FireModelDefinitions.LargeBatterySizeValue ? parentOrTemp.PropertyBag.GetProperty(FireModelDefinitions.LargeBatteryCapacityProperty) : parentOrTemp.PropertyBag.GetPropertyDefinitions().Where<PropertyDefinition>(d => d.PropertyId == FireModelDefinitions.LargeBatteryCapacityProperty).Select<PropertyDefinition, object>(d => d.DefaultValueProvider.GetDefaultValue(parentOrTemp, d)).FirstOrDefault();
                if (Equals(change.NewValue, desiredCapacity))
                    return;
                _runtime.DoTransactionInCurrent(c =>
                {
                    change.Node.PropertyBag.SetProperty(FireModelDefinitions.BatteryCapacityProperty, desiredCapacity);
                }, "UpdateFppProperties");
            }
            else
            {
                // A null new value is left as it is; any other value that differs from the panel's
                // is replaced with the panel's value.
                if (change.NewValue == null || change.NewValue.Equals(parentOrTemp.PropertyBag.GetProperty(change.PropertyId)))
                    return;
                _runtime.DoTransactionInCurrent(c =>
                {
                    change.Node.PropertyBag.SetProperty(change.PropertyId, parentOrTemp.PropertyBag.GetProperty(change.PropertyId));
                }, "UpdateFppProperties");
            }
        }
    }
}
