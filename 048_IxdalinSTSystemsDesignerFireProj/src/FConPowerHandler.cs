/*
 * Computes the aux-line current that a node supplies and registers warnings and errors about its
 * primary lines and aux outputs. Add, both Calculate overloads, ZoneChanged and PropertyChanged
 * all end in Recalculate. ConnectionChanged does not recalculate directly but queues this handler
 * in the runtime pipeline. Recalculate clears the node's own errors, then checks each primary
 * line's standby current, line resistances and the sounder alarm check. It then looks up a fixed
 * current from the table, adds device and aux loads, and returns the combined current. The
 * constructor resolves attribute ids once and registers the change subscriptions.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.Model;
    using Foundation;
    using TextResources;
    internal class FConPowerHandler : BaseInterfaceModulePowerHandler, IPowerHandler, IAuxPowerHandler, Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeChangePropertyObserver, Ixdalin.ST.SystemsDesigner.Common.Model.IPossibleValuesProvider, Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeChangeConnectionObserver, Ixdalin.ST.SystemsDesigner.Common.Model.IPipelineCalculator
    {
        /// <summary>
        /// Rows are keyed by line count (1 or 2), EOL resistor value, alarm dependency and the
        /// resistance flag from CheckResistance; GetAuxLoadFromPrimary takes the first row matching
        /// all four. Mix rows exist only for two lines, which fits GetAlarmDependency: it yields
        /// Mix only when lines disagree, and a single line always agrees with itself.
        /// </summary>
        private static readonly FConPowerInfo[] _table = new FConPowerInfo[]
        {
            new FConPowerInfo(1, FireModelDefinitions.EolResistor22, AlarmDependencyEnum.OneDevice, true, new PowerSchemeCurrent(36m, 69m, 36m)),
            new FConPowerInfo(1, FireModelDefinitions.EolResistor39, AlarmDependencyEnum.OneDevice, true, new PowerSchemeCurrent(31m, 65m, 31m)),
            new FConPowerInfo(1, FireModelDefinitions.EolResistor22, AlarmDependencyEnum.MultipleDevices, true, new PowerSchemeCurrent(36m, 138m, 36m)),
            new FConPowerInfo(1, FireModelDefinitions.EolResistor39, AlarmDependencyEnum.MultipleDevices, true, new PowerSchemeCurrent(31m, 138m, 31m)),

            new FConPowerInfo(2, FireModelDefinitions.EolResistor22, AlarmDependencyEnum.OneDevice, true, new PowerSchemeCurrent(50m, 112m, 50m)),
            new FConPowerInfo(2, FireModelDefinitions.EolResistor39, AlarmDependencyEnum.OneDevice, true, new PowerSchemeCurrent(40m, 103m, 40m)),
            new FConPowerInfo(2, FireModelDefinitions.EolResistor22, AlarmDependencyEnum.MultipleDevices, true, new PowerSchemeCurrent(50m, 250m, 50m)),
            new FConPowerInfo(2, FireModelDefinitions.EolResistor39, AlarmDependencyEnum.MultipleDevices, true, new PowerSchemeCurrent(40m, 250m, 40m)),
            new FConPowerInfo(2, FireModelDefinitions.EolResistor22, AlarmDependencyEnum.Mix, true, new PowerSchemeCurrent(50m, 250m, 50m)),
            new FConPowerInfo(2, FireModelDefinitions.EolResistor39, AlarmDependencyEnum.Mix, true, new PowerSchemeCurrent(40m, 250m, 40m)),

            new FConPowerInfo(1, FireModelDefinitions.EolResistor22, AlarmDependencyEnum.OneDevice, false, new PowerSchemeCurrent(36m, 138m, 36m)),
            new FConPowerInfo(1, FireModelDefinitions.EolResistor39, AlarmDependencyEnum.OneDevice, false, new PowerSchemeCurrent(31m, 138m, 31m)),
            new FConPowerInfo(1, FireModelDefinitions.EolResistor22, AlarmDependencyEnum.MultipleDevices, false, new PowerSchemeCurrent(36m, 138m, 36m)),
            new FConPowerInfo(1, FireModelDefinitions.EolResistor39, AlarmDependencyEnum.MultipleDevices, false, new PowerSchemeCurrent(31m, 138m, 31m)),

            new FConPowerInfo(2, FireModelDefinitions.EolResistor22, AlarmDependencyEnum.OneDevice, false, new PowerSchemeCurrent(50m, 250m, 50m)),
            new FConPowerInfo(2, FireModelDefinitions.EolResistor39, AlarmDependencyEnum.OneDevice, false, new PowerSchemeCurrent(40m, 250m, 40m)),
            new FConPowerInfo(2, FireModelDefinitions.EolResistor22, AlarmDependencyEnum.MultipleDevices, false, new PowerSchemeCurrent(50m, 250m, 50m)),
            new FConPowerInfo(2, FireModelDefinitions.EolResistor39, AlarmDependencyEnum.MultipleDevices, false, new PowerSchemeCurrent(40m, 250m, 40m)),
            new FConPowerInfo(2, FireModelDefinitions.EolResistor22, AlarmDependencyEnum.Mix, false, new PowerSchemeCurrent(50m, 250m, 50m)),
            new FConPowerInfo(2, FireModelDefinitions.EolResistor39, AlarmDependencyEnum.Mix, false, new PowerSchemeCurrent(40m, 250m, 40m))
        };

        private readonly IRuntimeChangeController _change;

        private readonly Ixdalin.ST.SystemsDesigner.Common.Model.IProductNameHander _productNameHander;

        /// <summary>
        /// Error id used for resistance warnings registered on child nodes; kept separate from the
        /// nameof(FConPowerHandler) id that Recalculate clears on the handled node.
        /// </summary>
        private readonly string _checkResistanceErrorId;

        private readonly int _maxStandbyCurrent;

        private readonly int _maxAuxAlarmCurrent;

        private readonly int _sounderAlarmCheck;

        private readonly int _additionalPrimaryLineElementId;

        /// <summary>
        /// Product ids with the primary-line-clients interface in down direction; filled once at
        /// construction from ScopedProducts and never updated afterwards.
        /// </summary>
        private readonly HashSet<int> _clients;

        public FConPowerHandler(IModelHelper helper, IRuntimeChangeController change, IModelErrorRegister modelErrorRegister, ILocalizationService localizationService, ILanguageService languageService, IProductNameHander productNameHander, PowerSchemeCalculator calculator, PowerSchemeDataService data)
            : base(helper, modelErrorRegister, localizationService, languageService, calculator, data)
        {
            _change = change;
            _productNameHander = productNameHander;
            _checkResistanceErrorId = nameof(FConPowerHandler) + "CheckResistance";
            _maxStandbyCurrent = _helper.GetAttributeId(FireModelDefinitions.MaxStandbyCurrentAttribute);
            _maxAuxAlarmCurrent = _helper.GetAttributeId(FireModelDefinitions.MaxAuxAlarmCurrentAttribute);
            _sounderAlarmCheck = _helper.GetAttributeId(FireModelDefinitions.SounderAlarmCheckAttribute);
            _additionalPrimaryLineElementId = _helper.GetAttributeId(FireModelDefinitions.AdditionalPrimaryLineElementAttribute);
            // Only EOL resistor and "Count" property changes reach PropertyChanged; any other
            // property id is not delivered.
            change.SubscribePropertyChanged(FireModelDefinitions.EolResistorProperty, this);
            change.SubscribePropertyChanged("Count", this);

            int clientsId = _helper.GetInterfaceIdByName(FireModelDefinitions.Interface4CONPrimaryLineClients);
            change.SubscribeConnectionChanged(clientsId, this);
            // A product is a client only if it has the clients interface and that interface points
            // down; products with only the up side are excluded.
            _clients = new HashSet<int>(_helper.ScopedProducts.Where(s => s.Interfaces.ContainsKey(clientsId) && s.Interfaces[clientsId].IsDownDirection).Select(s => s.Id));
        }

        public string PowerSourceName => FireModelDefinitions.AuxPower4CON;

        public PowerSchemeCurrentData Add(Ixdalin.ST.SystemsDesigner.Common.Model.Node node, Ixdalin.ST.SystemsDesigner.Common.Model.InterfaceInfo interfaceInfo, Ixdalin.ST.SystemsDesigner.Common.Model.Node upNode, PowerSchemeCurrent data)
        {
            return Recalculate(node);
        }

        public PowerSchemeCurrentData Calculate(Ixdalin.ST.SystemsDesigner.Common.Model.Node node)
        {
            return Recalculate(node);
        }

        public string[] GetPossibleValues(Ixdalin.ST.SystemsDesigner.Common.Model.Node node)
        {
            return new string[]
            {
                FireModelDefinitions.AuxInputAux1,
                FireModelDefinitions.AuxInputAux2,
                FireModelDefinitions.AuxInputAux12
            };
        }

        public string GetDefaultValue(Node node, PowerSourceInfo sourceInfo)
        {
            // Source index 1 defaults to Aux2; every other index, including 0, defaults to Aux1.
            return sourceInfo.Index == 1 ? FireModelDefinitions.AuxInputAux2 : FireModelDefinitions.AuxInputAux1;
        }

        public PowerSchemeCurrentData ZoneChanged(Node auxSupply, InterfaceInfo interfaceInfo, Node node)
        {
            return Recalculate(auxSupply);
        }

        public void Calculate(Node node, SearchContext context)
        {
            // Unlike the overload above, this pushes the recalculated value to the calculator
            // instead of returning it.
            _calculator.CurrentChanged(node, Recalculate(node));
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            Node node = change.Node;
            // An EOL change recalculates the changed node itself, while a change on a client
            // product recalculates its grandparent instead.
            if (change.PropertyId == FireModelDefinitions.EolResistorProperty)
            {
                _calculator.CurrentChanged(node, Recalculate(node));
            }
            else if (_clients.Contains(change.Node.ProductInfo.Id))
            {
                // Walks two levels up from the client; if either parent is missing the change is
                // ignored without error.
                Node notifier = _helper.GetParent(change.Node);
                if (notifier != null)
                {
                    Node primaryLine = _helper.GetParent(notifier);
                    if (primaryLine != null)
                    {
                        _calculator.CurrentChanged(primaryLine, Recalculate(primaryLine));
                    }
                }
            }
        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            // The parent of the remote node is queued rather than recalculated here; GetParent
            // must return non-null, as the result is dereferenced without a check.
            Node node = _helper.GetParent(change.RemoteNode);
            node.RuntimeContext.Runtime.AddToPipeline(this, node);
        }

        public IEnumerable<PossibleValue> GetPossibleValues(Node node, PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(propertyDefinition);
            // Both value sets are offered even with no loaded lines, but then every entry is
            // disabled, matching the EOL property being disabled in Recalculate.
            bool hasLoadedPrimaryLines = GetLoadedPrimaryLines(node).Count() > 0;
            if (propertyDefinition.PropertyId == FireModelDefinitions.EolResistorProperty)
            {
                return Translate(new[] {FireModelDefinitions.EolResistor22, FireModelDefinitions.EolResistor39},hasLoadedPrimaryLines);
            }
            if (propertyDefinition.PropertyId == FireModelDefinitions.AlarmDependencyProperty)
            {
                return Translate(new[] { FireModelDefinitions.AlarmDependencyOneDeviceInAlarm, FireModelDefinitions.AlarmDependencyDualDetectorDependency }, hasLoadedPrimaryLines);
            }
            // Any property other than EOL resistor and alarm dependency is a caller error.
            throw new InvalidOperationException("Not supported definition");
        }

        private IEnumerable<PossibleValue> Translate(string[] vals, bool enabled)
        {
            // Lazy projection: a new PossibleValue and DisplayNameProvider are created on each
            // enumeration.
            return vals.Select(s => new PossibleValue()
            {
                Value = s,
                DisplayNameProvider = new DisplayNameProvider(_localizationService, _languageService, s),
                IsEnabled=enabled
            });
        }

        private PowerSchemeCurrentData Recalculate(Node node)
        {
            // Clears all errors this handler registered on the node, so every recalculation
            // rebuilds its warnings from scratch.
            _modelErrorRegister.Unregister(node, nameof(FConPowerHandler));
            PowerSchemeCurrentData current = _calculator.GetProductCurrent(node);
            var primaryLines = GetPrimaryLines(node);
            // Standby limits are checked on all primary lines, loaded or not.
            primaryLines.ForEach(s => CheckPrimaryLine(node, s));
            var loadedPrimaryLines = GetLoadedPrimaryLines(node);
            int count = loadedPrimaryLines.Count();
            node.PropertyBag.EnableProperty(FireModelDefinitions.EolResistorProperty, count > 0);
            decimal sounderAlarmCheck = 0;
            // ToList forces CheckResistance to run on every loaded line before All is evaluated,
            // so errors are refreshed and sounder current is summed for each line even after one
            // returns false. With no loaded lines All yields true, but that value is then unused
            // because count is zero.
            bool resistanceGreater = loadedPrimaryLines.Select(l => CheckResistance(node, l, ref sounderAlarmCheck)).ToList().All(s => s);
            if (sounderAlarmCheck > 0m)
            {
                // Threshold is 70 minus a margin picked by the EOL value: 10.5 for EolResistor22
                // (error above 59.5), otherwise 6 (error above 64). For example, a sum of 60 with
                // EolResistor22 registers the error.
                decimal diff = node.PropertyBag.PropertyEquals(FireModelDefinitions.EolResistorProperty, FireModelDefinitions.EolResistor22) ? 10.5m : 6m;
                if (sounderAlarmCheck > 70m - diff)
                {
                    _modelErrorRegister.Register(node, null, nameof(FConPowerHandler), string.Format(TextResources.Resources.SounderAlarmCheckOn4CONfailed), ErrorTypes.Primary | ErrorTypes.Error);
                }
            }

            AlarmDependencyEnum alarmDependency = GetAlarmDependency(loadedPrimaryLines);

            // Skipping the table when no lines are loaded matters: with an empty list
            // GetAlarmDependency returns Mix, and the table has no row for zero lines.
            PowerSchemeCurrent auxFromPrimary = count == 0 ? PowerSchemeCurrent.Zero : GetAuxLoadFromPrimary(node, count, alarmDependency, resistanceGreater);

            List<Connection> connections = primaryLines.SelectMany(pl => _data.GetPowerUpConnections(pl)).Where(c => _data.IsPrimary(c.InterfaceInfo)).ToList();

            PowerSchemeCurrent devicesLoad = PowerSchemeCurrent.Zero;

            // Each connected node adds its primary standby output to all three components of the
            // load.
            connections.ForEach(c => c.Nodes.ForEach(n =>
            {
                var outc = _calculator.GetOutputCurrent(n).PrimaryLine.Standby;
                devicesLoad += new PowerSchemeCurrent(outc, outc, outc);
            }));

            // Aux connections are this node's own up-connections on non-primary interfaces,
            // flattened to their nodes.
            var auxConnections = _data.GetPowerUpConnections(node).Where(s => !_data.IsPrimary(s.InterfaceInfo)).SelectMany(s => s.Nodes);

            decimal alarmLimit = _helper.GetAttributeWithFallback(node.ProductInfo, _maxAuxAlarmCurrent, 0m);

            PowerSchemeCurrent aux1load = CalculateAux(node, auxConnections, FireModelDefinitions.AuxInputAux1, alarmLimit);
            PowerSchemeCurrent aux2load = CalculateAux(node, auxConnections, FireModelDefinitions.AuxInputAux2, alarmLimit);
            // The combined Aux12 input is checked against twice the per-input alarm limit; with a
            // limit of 500 it is 1000.
            PowerSchemeCurrent aux12load = CalculateAux(node, auxConnections, FireModelDefinitions.AuxInputAux12, alarmLimit * 2);

            // Using Aux12 together with Aux1 or Aux2 only raises a warning; all three loads are
            // still summed.
            if (aux12load != PowerSchemeCurrent.Zero)
            {
                if (aux1load != PowerSchemeCurrent.Zero || aux2load != PowerSchemeCurrent.Zero)
                {
                    _modelErrorRegister.Register(node, null, nameof(FConPowerHandler), string.Format(TextResources.Resources.FConAuxMixtureError, _localizationService[FireModelDefinitions.ZonePredefinedProperty], _localizationService[FireModelDefinitions.AuxInputAux12]), ErrorTypes.Primary | ErrorTypes.Warning);
                }
            }

            // With no loaded lines the aux part comes unchanged from the product current, and the
            // aux loads computed above only contribute warnings. The primary part is always taken
            // from the product current.
            return new PowerSchemeCurrentData(current.PrimaryLine, count <= 0 ? current.AuxLine : auxFromPrimary + devicesLoad + aux1load + aux2load + aux12load);
        }

        private void CheckPrimaryLine(Node node, Node line)
        {
            PowerSchemeCurrent current = _calculator.GetOutputCurrent(line).PrimaryLine;
            // The limit falls back to 0, so when that fallback is used any positive standby
            // current is reported.
            decimal max = _helper.GetAttributeWithFallback(node.ProductInfo, _maxStandbyCurrent, 0m);
            // The standby warning has no aux name, so the message's third placeholder gets null.
            RaiseLimit(node, current.Standby, max, TextResources.Resources.TotalStandbyCurrentExceeded, null);
        }

        private PowerSchemeCurrent CalculateAux(Node node, IEnumerable<Node> auxConnections, string auxValue, decimal max)
        {
            PowerSchemeCurrent aux = PowerSchemeCurrent.Zero;
            // Nodes without a scoped parent are skipped; the others count only when the zone's
            // predefined property equals the requested aux input.
            auxConnections.Where(s =>
            {
                Node zoneProduct = _helper.GetScopedParentOrSelf(s);
                if(zoneProduct == null)
                {
                    return false;
                }
                return zoneProduct.PropertyBag.PropertyEquals(FireModelDefinitions.ZonePredefinedProperty, auxValue);
            }).ForEach(s => aux += _calculator.GetOutputCurrent(s).AuxLine);
            // Inrush is checked only when alarm is within the limit, so at most one warning per
            // aux input is registered.
            if (!RaiseLimit(node, aux.Alarm, max, TextResources.Resources.TotalAuxVarAlarmCurrentExceeded, auxValue))
            {
                RaiseLimit(node, aux.Inrush, max, TextResources.Resources.TotalAuxVarInrushCurrentExceeded, auxValue);
            }
            return aux;
        }

        /// <summary>
        /// Returns whether the value exceeded the limit. The message is formatted with value, limit
        /// and localized aux name, and the warning carries a redistribute action.
        /// </summary>
        private bool RaiseLimit(Node node, decimal alarm, decimal max, string errorMessage, string auxName)
        {
            if (alarm > max)
            {
                auxName = auxName == null ? null : _localizationService[auxName];
                _modelErrorRegister.Register(node, null, nameof(FConPowerHandler), string.Format(errorMessage, alarm, max, auxName), ErrorTypes.Primary | ErrorTypes.Warning, null, DistributionActionTypes.Redistribute);
                return true;
            }
            return false;
        }

        private PowerSchemeCurrent GetAuxLoadFromPrimary(Node node, int lines, AlarmDependencyEnum alarm, bool resistanceGreater)
        {
            string eol = node.PropertyBag.GetProperty<string>(FireModelDefinitions.EolResistorProperty);
            // First throws if no row matches, so this needs one or two loaded lines and an EOL
            // value equal to EolResistor22 or EolResistor39.
            return _table.First(s => s.Eol == eol && s.Alarm == alarm && s.Lines == lines && s.ResistanceGreater == resistanceGreater).Current;
        }

        private IEnumerable<Node> GetLoadedPrimaryLines(Node node)
        {
            // A line counts as loaded when it has at least one direct child other than itself; the
            // self-reference filter is needed because GetChildren's result is not assumed to
            // exclude the line.
            return GetPrimaryLines(node).Where(l => _helper.GetChildren(l, 1).Where(c => !ReferenceEquals(c, l)).Any());
        }

        private AlarmDependencyEnum GetAlarmDependency(IEnumerable<Node> lines)
        {
            // Mix is returned when loaded lines disagree on their dependency, and also for an
            // empty sequence since its distinct count is zero.
            IEnumerable<AlarmDependencyEnum> results = lines.Select(l => GetLineAlarmDependency(l)).Distinct();
            if (results.Count() != 1)
            {
                return AlarmDependencyEnum.Mix;
            }
            return results.First();
        }

        private AlarmDependencyEnum GetLineAlarmDependency(Node line)
        {
            // A total of zero or one element gives OneDevice; for example two children with Count
            // 1 each sum to 2 and give MultipleDevices.
            if (_helper.GetChildren(line, 1).Where(c => !ReferenceEquals(c, line)).Sum(c => GetElementsCount(c)) <= 1)
            {
                return AlarmDependencyEnum.OneDevice;
            }
            return AlarmDependencyEnum.MultipleDevices;
        }

        private int GetElementsCount(Node c)
        {
            // Adds to the node's own Count the Count of its direct children that carry the
            // additional-element attribute. A child with Count 1 and one flagged sub-child of
            // Count 1 gives 2.
            return c.Count + _helper.GetChildren(c, 1).Where(s => !ReferenceEquals(s, c)).Where(s => s.ProductInfo.Attributes.ContainsInt(_additionalPrimaryLineElementId)).Sum(s => s.Count);
        }

        private IEnumerable<Node> GetPrimaryLines(Node node)
        {
            return _helper.GetScopedChildren(node);
        }

        private bool CheckResistance(Node node, Node line, ref decimal sounderAlarmTime)
        {
            // Materialized with ToList because the list is read three times below and
            // GetSecondaryProduct should run once per child.
            var result = _helper.GetScopedChildren(line).Select(c => new {Node = c, Secondary = GetSecondaryProduct(c)}).Select(d => new
            {
                d.Node,
                d.Secondary,
                Resistance = GetResistance(d.Node, d.Secondary)
            }).ToList();

            foreach (var item in result)
            {
                // Clears each child's previous resistance warning before rechecking, so a resolved
                // mismatch disappears.
                _modelErrorRegister.Unregister(item.Node, _checkResistanceErrorId);
                if (item.Secondary!=null && item.Secondary.ProductInfo.Attributes.ContainsInt(_sounderAlarmCheck))
                {
                    // The sum is passed by ref and accumulates across all lines in Recalculate,
                    // not per line.
                    sounderAlarmTime += _calculator.GetOutputCurrent(item.Node).PrimaryLine.Alarm;
                }
            }

            var resistanceGreaterZero = result.Where(s => s.Resistance > 0);
            var firstResistance = resistanceGreaterZero.FirstOrDefault();
            if (firstResistance != null)
            {
                // Only positive resistances are compared, and just the first one differing from
                // the first value is flagged. For resistances 0, 1000 and 470, the child with 470
                // gets the warning.
                var differentResistance = resistanceGreaterZero.FirstOrDefault(s => s.Resistance != firstResistance.Resistance);
                if (differentResistance != null)
                {
                    _modelErrorRegister.Register(differentResistance.Node, null, _checkResistanceErrorId, string.Format(TextResources.Resources.MixResistanceOnLineError, _productNameHander.GetNameByAspects(node, new[] { "Category" })), ErrorTypes.Primary | ErrorTypes.Warning);
                }
            }

            // The flag depends only on the first positive resistance: in the example above 1000 >=
            // 820 gives true. A line with no positive resistance gives false.
            return firstResistance != null && firstResistance.Resistance >= 820m;
        }

        private decimal GetResistance(Node node, Node secondary)
        {
            PowerSchemeProductInfo info = _data.GetProductInfo(node.ProductInfo);
            // The product's own minimum load resistance takes precedence; the secondary product's
            // value is used only when the product's is not positive.
            if (info.MinLoadRes > 0)
            {
                return info.MinLoadRes;
            }
            if (secondary != null)
            {
                return _data.GetProductInfo(secondary.ProductInfo).MinLoadRes;
            }
            return 0;
        }

        private Node GetSecondaryProduct(Node node)
        {
            // Picks the first node reached through a downward secondary interface, or null when
            // there is none; with several such connections the order of Connections.Values
            // decides.
            return node.Connections.Values.Where(s => _helper.IsSecondaryInterface(s.InterfaceInfo) && s.InterfaceInfo.IsDownDirection).SelectMany(s => s.Nodes).FirstOrDefault();
        }
    }
}
