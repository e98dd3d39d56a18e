/*
 * Computes the power budget and loop cable limits for nodes whose product uses this handler.
 * Recalculate gathers the node's downstream power connections and works out the allowed
 * non-isolated, recommended and potential cable lengths. It then sums the primary-line and aux
 * currents and returns them scaled by the product's multiplier attributes. The results and
 * warnings are written to the node's property bag and the model error register. PropertyChanged
 * reacts to cable-related property edits by walking up from the edited node to the owning node and
 * pushing a fresh result through the calculator.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class LsnPowerHandler : IPowerHandler, IAuxPowerHandler, IRuntimeChangePropertyObserver
{
    private readonly IModelHelper _modelHelper;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly PowerSchemeCalculator _calculator;
    private readonly PowerSchemeDataService _data;
    private readonly ClassicLoopDataProvider _classicLoopDataProvider;
    private readonly LsnPowerAuxiliaryCalcHandler _lsnPowerAuxiliaryCalc;
    /// <summary>
    /// Attribute and interface ids are resolved once in the constructor so that each recalculation
    /// only does id lookups.
    /// </summary>
    private readonly int _resistanceFet;
    private readonly int _auxCurrentMultiplier;
    private readonly int _currentMultiplier;
    private readonly int _maxCableLengthAttribute;
    private readonly int _maxStandbyCurrent;
    private readonly int _switchToClassicLoopInterfaceId;

    public LsnPowerHandler(
          IModelHelper modelHelper,
          IRuntimeChangeController runtimeChange,
          IModelErrorRegister modelErrorRegister,
          PowerSchemeCalculator calculator,
          PowerSchemeDataService data,
          ClassicLoopDataProvider classicLoopDataProvider,
          LsnPowerAuxiliaryCalcHandler lsnPowerAuxCalculationHandler)
    {
        _modelHelper = modelHelper;
        _modelErrorRegister = modelErrorRegister;
        _calculator = calculator;
        _data = data;
        _classicLoopDataProvider = classicLoopDataProvider;
        _lsnPowerAuxiliaryCalc = lsnPowerAuxCalculationHandler;
        _switchToClassicLoopInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.SwitchToClassicLoopInterface);
        // Edits to any of these five properties reach PropertyChanged, which is what keeps the
        // stored cable figures current between structural changes.
        runtimeChange.SubscribePropertyChanged(FireModelDefinitions.NonIsolatedCableLengthProperty, this);
        runtimeChange.SubscribePropertyChanged(FireModelDefinitions.LoopBufferProperty, this);
        runtimeChange.SubscribePropertyChanged(FireModelDefinitions.CrossSectionProperty, this);
        runtimeChange.SubscribePropertyChanged(FireModelDefinitions.CableResistanceProperty, this);
        runtimeChange.SubscribePropertyChanged(FireModelDefinitions.SwitchToClassicLoopProperty, this);
        _resistanceFet = _modelHelper.GetAttributeId(FireModelDefinitions.ResistanceFetAttribute);
        _auxCurrentMultiplier = _modelHelper.GetAttributeId(FireModelDefinitions.AuxCurrentMultiplierAttribute);
        _currentMultiplier = _modelHelper.GetAttributeId(FireModelDefinitions.CurrentMultiplierAttribute);
        _maxCableLengthAttribute = _modelHelper.GetAttributeId(FireModelDefinitions.MaxCableLengthAttribute);
        _maxStandbyCurrent = _modelHelper.GetAttributeId(FireModelDefinitions.MaxStandbyCurrentAttribute);
    }

    public string PowerSourceName => FireModelDefinitions.AuxPowerLSN;

    public string[] GetPossibleValues(Node node)
    {
        return new[] { FireModelDefinitions.AuxInputAux1, FireModelDefinitions.AuxInputAux2 };
    }

    public string GetDefaultValue(Node node, PowerSourceInfo sourceInfo)
    {
        return FireModelDefinitions.AuxInputAux1;
    }

    public PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
    {
        return Recalculate(node);
    }

    public PowerSchemeCurrentData Calculate(Node node)
    {
        return Recalculate(node);
    }

    public PowerSchemeCurrentData ZoneChanged(
        Node auxSupply, InterfaceInfo interfaceInfo, Node node)
    {
        return Recalculate(auxSupply);
    }

    /// <summary>
    /// A rooted change triggers a full recalculation that is handed to the calculator. A change on
    /// a node that is not rooted only refreshes the owning node itself, and only when that node was
    /// the one edited. GetCableResistance is called there so the enabled state of the resistance
    /// fields follows the cross-section choice.
    /// </summary>
    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        Node lsn = FindLsn(change.Node);

        if (lsn != null)
        {
            if (change.Node.IsRooted)
            {
                _calculator.CurrentChanged(lsn, Recalculate(lsn));
            }
            else if (change.Node == lsn)
            {
                _calculator.GetOutputCurrent(lsn);
                GetCableResistance(lsn);
            }
        }
    }

    /// <summary>
    /// Climbs from the given node through the first node on each product's primary output interface
    /// until it reaches a product handled by this same instance. It returns null once the chain
    /// ends.
    /// </summary>
    private Node FindLsn(Node node)
    {
        while (node is not null)
        {
            PowerSchemeProductInfo productInfo = _data.GetProductInfo(node.ProductInfo);

            if (productInfo.Handler == this)
            {
                return node;
            }

            node = node.Connections[productInfo.PrimaryOutputInterfaceID].Nodes.FirstOrDefault();
        }

        return null;
    }

    /// <summary>
    /// Clearing this handler's registered errors first means that only warnings raised by the
    /// current pass remain afterwards.
    /// </summary>
    private PowerSchemeCurrentData Recalculate(Node node)
    {
        _modelErrorRegister.Unregister(node, nameof(LsnPowerHandler));
        PowerSchemeCurrentData product = _calculator.GetProductCurrent(node);
        List<Connection> downConnections = _data.GetPowerUpConnections(node).ToList();
        // Primary connections contribute every node to the primary-line sum, while singular
        // connections contribute only their first node.
        List<Connection> upperPrimary = downConnections.Where(c => _data.IsPrimary(c.InterfaceInfo)).ToList();
        List<Connection> singular = downConnections.Where(c => _data.IsSingular(c.InterfaceInfo)).ToList();
        // The cable lengths are computed before the currents are summed. That step writes several
        // properties and may register errors, which depends on the Unregister call above having
        // run first.
        CalculateAllTypesOfCableLength(node, upperPrimary, singular);

        PowerSchemeCurrent primary = PowerSchemeCurrent.Zero;
        upperPrimary.ForEach(s => s.Nodes.ForEach(r => primary += _calculator.GetOutputCurrent(r).PrimaryLine));
        singular.ForEach(s =>
        {
            Node first = s.Nodes.FirstOrDefault();
            if (first != null)
            {
                primary += _calculator.GetOutputCurrent(first).PrimaryLine;
            }
        });
        node.PropertyBag.SetProperty(FireModelDefinitions.StandbyCurrentProperty, primary.Standby);
        node.PropertyBag.SetProperty(FireModelDefinitions.AlarmCurrentProperty, primary.Alarm);
        _lsnPowerAuxiliaryCalc.CheckPrimaryLineLimits(node, primary);

        // All non-primary nodes feed both aux calculations, and each AuxCalculationInfo selects
        // which input and which target properties apply.
        List<Node> auxConnections = downConnections.Where(c => !_data.IsPrimary(c.InterfaceInfo)).SelectMany(c => c.Nodes).ToList();
        PowerSchemeCurrent aux1 = _lsnPowerAuxiliaryCalc.CalculateAux(node, auxConnections, new AuxCalculationInfo(FireModelDefinitions.AuxInputAux1, FireModelDefinitions.Aux1AlarmCurrentProperty, FireModelDefinitions.Aux1StandbyCurrentProperty, FireModelDefinitions.Aux1InrushCurrentProperty));
        PowerSchemeCurrent aux2 = _lsnPowerAuxiliaryCalc.CalculateAux(node, auxConnections, new AuxCalculationInfo(FireModelDefinitions.AuxInputAux2, FireModelDefinitions.Aux2AlarmCurrentProperty, FireModelDefinitions.Aux2StandbyCurrentProperty, FireModelDefinitions.Aux2InrushCurrentProperty));

        // A missing multiplier attribute falls back to 0, which drops that part of the current
        // from the result entirely.
        decimal currentMultiplier = _modelHelper.GetAttributeWithFallback(node.ProductInfo, _currentMultiplier, 0m);
        decimal auxCurrentMultiplier = _modelHelper.GetAttributeWithFallback(node.ProductInfo, _auxCurrentMultiplier, 0m);

        // With primary 100, currentMultiplier 1.2, aux1+aux2 50, auxCurrentMultiplier 1.1 and
        // product 20, the result is 100*1.2 + 50*1.1 + 20 = 195. The second part of the returned
        // data is always zero.
        return new PowerSchemeCurrentData(primary * currentMultiplier + (aux1 + aux2) * auxCurrentMultiplier + product.PrimaryLine, PowerSchemeCurrent.Zero);
    }

    /// <summary>
    /// The order matters: the recommended length must exist before the potential length is derived
    /// from it. The element count sums node Count values, so a node representing several units
    /// counts once per unit.
    /// </summary>
    private void CalculateAllTypesOfCableLength(Node node, List<Connection> upperPrimary, List<Connection> singular)
    {
        decimal totalNonIsolatedCable = TotalNonIsolatedCable(node, upperPrimary, singular);
        List<Node> nodes = AllLoopNodes(upperPrimary);
        decimal cableLengthInitial = MaxCableLength(node);
        int numElements = nodes.Sum(s => s.Count);
        // Only a maximum of exactly 1600 selects the first dynamic-limit formula.
        bool standard = cableLengthInitial == 1600;
        decimal dynamicLimit = DynamicCableLengthLimit(standard, cableLengthInitial, numElements);
        decimal recommendedLoopLength = CalculateRecommendedCableLength(node, cableLengthInitial, nodes, numElements, dynamicLimit, totalNonIsolatedCable);
        CalculatePotentialCableLength(node, cableLengthInitial, nodes, dynamicLimit, totalNonIsolatedCable, recommendedLoopLength, numElements);
    }

    /// <summary>
    /// Computes the per-unit voltage drop along the loop, the length at which the budget of 15 is
    /// reached, and the smaller of that and the dynamic limit minus non-isolated cable. The floored
    /// value is stored, but the unfloored value is returned for the potential-length step.
    /// </summary>
    private decimal CalculateRecommendedCableLength(Node node, decimal cableLengthInitial, List<Node> nodes, int numElements, decimal dynamicLimit, decimal totalNonIsolatedCable)
    {
        node.PropertyBag.SetProperty(FireModelDefinitions.MaxCableLengthProperty, cableLengthInitial);
        decimal cableResistance = GetCableResistance(node);
        decimal udrop = 0;
        decimal loopVoltage;
        decimal alarm = 0;
        decimal rcurCounter = 0;
        int counter = 0;

        // The nodes arrive ordered by ascending per-unit alarm current, so resistance accumulates
        // in that order.
        foreach (Node n in nodes)
        {
            decimal current = CalculateCurrentByNode(n);
            alarm += current;
            CalculateResistanceThisNodeInsideLoop(n, numElements, ref counter, ref rcurCounter, current, ref udrop);
        }

        udrop += 0.030m * rcurCounter;

        // Example: udrop 1, cableResistance 0.02 and alarm 0.07 give 14 / 0.02 / 0.1 = 7000. With
        // a dynamic limit of 1600 and 100 non-isolated, the recommended length is min(1500, 7000)
        // = 1500.
        decimal limitLength = (15m - udrop) / cableResistance / (0.03m + alarm);
        decimal recommendedMetersForCable = Math.Min(dynamicLimit - totalNonIsolatedCable, limitLength);
        decimal floor = Math.Floor(recommendedMetersForCable);

        node.PropertyBag.SetProperty(FireModelDefinitions.CableLengthRecommendedProperty, floor);

        if (floor < 0)
        {
            _modelErrorRegister.Register(node, FireModelDefinitions.CableLengthRecommendedProperty, nameof(LsnPowerHandler)
              , string.Format(Resources.TotalLengthBelowZero, cableLengthInitial));
        }

        // Continuing the example, (0.07 + 0.03) * 1500 * 0.02 rounds to 3.0.
        loopVoltage = Math.Round((alarm + 0.018m + 0.012m) * recommendedMetersForCable * cableResistance, 1);
        node.PropertyBag.SetProperty(FireModelDefinitions.VoltageDropProperty, loopVoltage);

        return recommendedMetersForCable;
    }

    /// <summary>
    /// With no elements the allowed length stays at the dynamic limit. Otherwise the allowed length
    /// is derived from the voltage budget left after the classic and normal element drops.
    /// </summary>
    private void CalculatePotentialCableLength(
          Node node,
          decimal cableLengthInitial,
          List<Node> nodes,
          decimal dynamicLimit,
          decimal totalNonIsolatedCable,
          decimal recommendedLoopLength,
          int numElements)
    {
        decimal cableResistance = GetCableResistance(node);
        decimal allowedCableLength = dynamicLimit;

        if (numElements > 0)
        {
            decimal classicLoopTotal = CalculatePotencialLoopLengthUpFormulaPart(node, nodes, true, out decimal classicLoopTotalCurrent);
            decimal normalLoopTotal = CalculatePotencialLoopLengthUpFormulaPart(node, nodes, false, out decimal normalLoopTotalCurrent);
            decimal rfet = _classicLoopDataProvider.GetrFet(node) * classicLoopTotal;
            decimal switchRelais = 0.35m * normalLoopTotal;
            decimal forTotalLoop = 15 - switchRelais - rfet;
            // This is (n+1)/2 times the average element current, plus a fixed 0.03.
            decimal maxCurrentOfEachElements = (numElements + 1) * 0.5m * ((classicLoopTotalCurrent + normalLoopTotalCurrent) / numElements) + 0.012m + 0.018m;
            allowedCableLength = (1 / cableResistance) * (forTotalLoop / maxCurrentOfEachElements);
        }

        decimal minimalCableLength = Math.Min(dynamicLimit - totalNonIsolatedCable, allowedCableLength);
        // The potential length lies 40% of the way from the recommended length to the minimal
        // length; recommended 1000 and minimal 1500 give 1200. A recommended length of zero or
        // less falls back to 40% of the minimal length.
        decimal potentialLoopLength = recommendedLoopLength > 0
            ? recommendedLoopLength + (minimalCableLength - recommendedLoopLength) * 0.4m
            : minimalCableLength * 0.4m;

        // The sign check uses the unfloored value.
        if (potentialLoopLength < 0)
        {
            _modelErrorRegister.Register(node, FireModelDefinitions.CableLengthPotentialProperty, nameof(LsnPowerHandler)
              , string.Format(Resources.TotalPotentialLoopLengthBelowZero, cableLengthInitial));
        }

        decimal floor = Math.Floor(potentialLoopLength);
        node.PropertyBag.SetProperty(FireModelDefinitions.CableLengthPotentialProperty, floor);
    }

    /// <summary>
    /// Example: 4 units with total current 0.04 give 16 * 0.5 * 0.01 + 3.5 * 0.030 = 0.185. With no
    /// matching units it returns 0, although currentTotal is still set.
    /// </summary>
    private decimal CalculatePotencialLoopLengthUpFormulaPart(Node node, List<Node> allNodes, bool isClassicElement, out decimal currentTotal)
    {
        decimal loopDropResistanceWithCurrent = 0;
        currentTotal = 0;
        List<Node> nodes = allNodes.Where(n => IsClassicElement(n) == isClassicElement).ToList();
        int count = nodes.Sum(n => n.Count);

        foreach (Node n in nodes)
        {
            currentTotal += CalculateCurrentByNode(n);
        }

        if (count > 0)
        {
            loopDropResistanceWithCurrent = Convert.ToDecimal(Math.Pow(count, 2)) * 0.5m * (currentTotal / count) + ((count - 0.5m) * 0.030m);
        }

        return loopDropResistanceWithCurrent;
    }

    /// <summary>
    /// The default is 0.35. Only a node with the switch interface whose parent has the switch flag
    /// set takes the provider's value for that parent.
    /// </summary>
    private decimal GetRfetClassicLoopOrNormalLoopByProduct(Node node)
    {
        decimal rFetResistance = 0.35m;

        if (node.Connections.ContainsKey(_switchToClassicLoopInterfaceId))
        {
            Node parent = _modelHelper.GetParent(node);
            if (parent.PropertyBag.GetProperty<bool>(FireModelDefinitions.SwitchToClassicLoopProperty))
            {
                rFetResistance = _classicLoopDataProvider.GetrFet(parent);
            }
        }

        return rFetResistance;
    }

    private bool IsClassicElement(Node node)
    {
        return node.Connections.ContainsKey(_switchToClassicLoopInterfaceId);
    }

    private void SetNonIsolated(Node node, decimal totalNonIsolatedCable)
    {
        node.PropertyBag.SetProperty(FireModelDefinitions.TotalNonIsolatedCableLengthProperty, totalNonIsolatedCable);
        // Exceeding the node's stored maximum registers an error; it does not clamp the value.
        decimal maxNonIsolatedCable = (decimal)node.PropertyBag.GetProperty(FireModelDefinitions.MaxNonIsolatedCableLengthProperty);

        if (totalNonIsolatedCable > maxNonIsolatedCable)
        {
            _modelErrorRegister.Register(node, FireModelDefinitions.TotalNonIsolatedCableLengthProperty, nameof(LsnPowerHandler)
              , string.Format(Resources.TotalLengthNonIsolatedExceeded, totalNonIsolatedCable, maxNonIsolatedCable));
        }
    }

    /// <summary>
    /// A custom resistance value is divided by 1000. Otherwise 0.0356 is divided by the cross
    /// section, so 1.5 gives about 0.02373. Every call also re-applies the enable state of the
    /// related fields.
    /// </summary>
    private decimal GetCableResistance(Node node)
    {
        CrossSectionValue crossSectionValue = (CrossSectionValue)node.PropertyBag.GetProperty(FireModelDefinitions.CrossSectionProperty);
        EnableRelatedProperties(node, crossSectionValue.IsCustomResistanceValue);

        if (crossSectionValue.IsCustomResistanceValue)
        {
            return (decimal)node.PropertyBag.GetProperty(FireModelDefinitions.CableResistanceProperty) / 1000;
        }

        return 0.0356m / crossSectionValue.CrossSection;
    }

    private void EnableRelatedProperties(Node node, bool isCustomCableResistance)
    {
        // Custom resistance enables the resistance value and its comment and disables the
        // cross-section comment; otherwise the reverse applies.
        node.PropertyBag.EnableProperty(FireModelDefinitions.CableResistanceProperty, isCustomCableResistance);
        node.PropertyBag.EnableProperty(FireModelDefinitions.CrossSectionCommentProperty, !isCustomCableResistance);
        node.PropertyBag.EnableProperty(FireModelDefinitions.CableResistanceCommentProperty, isCustomCableResistance);
    }

    private decimal CalculateCurrentByNode(Node node)
    {
        PowerSchemeCurrentData nodeCurrentData = _calculator.GetOutputCurrent(node);
        // This is the node's whole alarm current divided by 1000; callers divide by Count to get a
        // per-unit figure.
        return nodeCurrentData.PrimaryLine.Alarm / 1000;
    }

    /// <summary>
    /// Each unit adds half the FET resistance, then adds its current times the running resistance
    /// to the drop, then adds the other half unless it is the last unit overall. Example with half
    /// 0.175 and two units of 0.01: the totals are 0.175 then 0.525, and the drop is 0.00175 +
    /// 0.00525 = 0.007.
    /// </summary>
    private void CalculateResistanceThisNodeInsideLoop(Node node, decimal numElements, ref int counter, ref decimal totalResistance, decimal currentOfNode, ref decimal udropfet)
    {
        decimal rFetResistance = GetRfetClassicLoopOrNormalLoopByProduct(node);

        // A product-level resistance attribute overrides both the default and the parent-derived
        // value.
        if (node.ProductInfo.Attributes.TryGet(_resistanceFet, out double value))
        {
            rFetResistance = (decimal)value;
        }

        rFetResistance *= 0.5m;
        currentOfNode /= node.Count;
        for (int i = 0; i < node.Count; i++)
        {
            totalResistance += rFetResistance;
            udropfet += currentOfNode * totalResistance;
            counter++;
            if (counter != numElements)
            {
                totalResistance += rFetResistance;
            }
        }
    }

    /// <summary>
    /// Example for the standard case: 255 elements give 1600 - (50/50)*400 = 1200. With 205 or
    /// fewer elements, the Max(0, …) keeps the full initial length.
    /// </summary>
    private decimal DynamicCableLengthLimit(bool standard, decimal cableLengthInitial, int count)
    {
        return standard
               ? cableLengthInitial - Math.Max(0, ((count - 205m) / 50) * 400)
               : cableLengthInitial - Math.Max(0, ((count - 33m) / 220) * 1800);
    }

    private decimal MaxCableLength(Node node)
    {
        node.ProductInfo.Attributes.TryGet(_maxCableLengthAttribute, out double cableLengthInitial);
        return (decimal)cableLengthInitial;
    }

    /// <summary>
    /// Only primary connections are included. Nodes are ordered by per-unit alarm current, lowest
    /// first.
    /// </summary>
    private List<Node> AllLoopNodes(List<Connection> upperPrimary)
    {
        return upperPrimary.SelectMany(s => s.Nodes).OrderBy(r => _calculator.GetOutputCurrent(r).PrimaryLine.Alarm / r.Count).ToList();
    }

    private decimal TotalNonIsolatedCable(Node node, List<Connection> upperPrimary, List<Connection> singular)
    {
        decimal totalNonIsolatedCable = 0;
        // Copying the list keeps AddRange from altering the caller's primary list. Unlike the
        // current sum, every node on a singular connection counts here.
        List<Connection> connections = upperPrimary.ToList();
        connections.AddRange(singular);

        foreach (Connection c in connections)
        {
            // Counts 3 and 1 with lengths 2 and 5 give 3*2 + 1*5 = 11.
            c.Nodes.ForEach(n => totalNonIsolatedCable += n.Count * n.PropertyBag.GetProperty<decimal>(FireModelDefinitions.NonIsolatedCableLengthProperty));
        }

        SetNonIsolated(node, totalNonIsolatedCable);
        return totalNonIsolatedCable;
    }
}
