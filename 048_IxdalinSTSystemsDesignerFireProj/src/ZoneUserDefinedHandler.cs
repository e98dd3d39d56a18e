/*
 * Drives the user-defined zone property for nodes whose aux handler offers no fixed zone list. The
 * possible values are the user-defined zones already stored on nodes reached through the same aux
 * sources, plus the node's own, with the default zone name as the fallback. When the aux power
 * source changes, the property is enabled or disabled. A null value is then filled from
 * _lastSetZone, which SetValue updates after each successful write through the default setter.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Use-Case
    /// - Zone diverges, when Aux-Powersupply ZoneName (e.g. 'Zone 1') is valid and fits with property 'ZonePredefined' (e.g. 'Zone 1')
    /// - Was happen, when e.g. ModuleA (ZonePredefined:Zone 1)->ModuleB (ZonePredefined:Default)->Panel1 (Aux-Powersupply ZoneName: Default)
    /// -> solution: all possible zone property are delete, when a product is relevant with power calculation.
    /// </summary>
    internal class ZoneUserDefinedHandler : IPropertySetter, IDefaultValueProvider, IPossibleValuesProvider, IRuntimeChangePropertyObserver
    {
        private readonly PowerSchemeCalculator _calculator;
        private readonly ILocalizationService _localizationService;
        private readonly ILanguageService _languageService;
        private readonly DefaultPropertySetter _setter;
        private readonly IModelHelper _helper;
        private readonly PowerSchemeDataService _data;
        /// <summary>
        /// Shared by every node this instance handles: it holds the last zone written through
        /// SetValue and starts at the default zone name, so a newly enabled node takes the zone
        /// most recently chosen on any node.
        /// </summary>
        private string _lastSetZone;

        public ZoneUserDefinedHandler(PowerSchemeCalculator calculator,
            ILocalizationService localizationService,
            ILanguageService languageService,
            IRuntimeChangeController change,
            DefaultPropertySetter setter, IModelHelper helper, PowerSchemeDataService data)
        {
            _calculator = calculator;
            _localizationService = localizationService;
            _languageService = languageService;
            _setter = setter;
            _helper = helper;
            _data = data;
            change.SubscribePropertyChanged(FireModelDefinitions.AuxPowerSourceProperty, this);
            _lastSetZone = Resources.DefaultZoneName;
        }

        public object GetDefaultValue(Node node, PropertyDefinition propertyDefinition)
        {
            return null;
        }

        public IEnumerable<PossibleValue> GetPossibleValues(Node node, PropertyDefinition propertyDefinition)
        {
            List<string> zones = GetPossibleZones(node);
            // With no known zones the list holds just the default zone name, so it is never empty.
            if (zones.Count == 0)
            {
                zones.Add(Resources.DefaultZoneName);
            }
            return zones.Select(z => new PossibleValue
            {
                Value = z,
                DisplayNameProvider = new UnlocalizableDisplayNameProvider(_localizationService, _languageService, z)
            });
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            Node node = change.Node;
            // The opposite test from ZonePredefinedHandler: null possible values enable the
            // user-defined zone. A node without an aux source has no handler and gets neither.
            IAuxPowerHandler auxHandler = _calculator.GetAuxHandler(node);
            bool isAuxPowerSupplyUsed = auxHandler != null && auxHandler.GetPossibleValues(node) == null;
            node.PropertyBag.EnableProperty(FireModelDefinitions.ZoneUserDefinedProperty, isAuxPowerSupplyUsed);
            // Only a null value is filled, so a zone already set on the node is kept when the
            // property is enabled again.
            if (isAuxPowerSupplyUsed && node.PropertyBag.PropertyEquals(FireModelDefinitions.ZoneUserDefinedProperty, null))
            {
                node.PropertyBag.SetProperty(FireModelDefinitions.ZoneUserDefinedProperty, _lastSetZone);
            }
        }

        public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
        {
            // A null zone is rejected without calling the default setter and leaves _lastSetZone
            // unchanged.
            if (newValue == null)
            {
                return false;
            }
            bool set = _setter.SetValue(node, propertyDefinition, newValue);
            if (set)
            {
                _lastSetZone = (string)newValue;
            }
            return set;
        }

        public void Undo(RuntimeChangeProperty change, object valueToSet, bool undo, PropertyDefinition propertyDefinition)
        {
            // Undo goes straight to the default setter and does not change _lastSetZone.
            _setter.Undo(change, valueToSet, undo, propertyDefinition);
        }

        private List<string> GetPossibleZones(Node node)
        {
            Node changedNode = _helper.GetScopedParentOrSelf(node);
            // Keeps aux sources that have a hub whose aux handler returns null values for this
            // node. From each source node it takes the nodes connected over its interface to the
            // hub, then the nodes on their power-up connections, adds the node itself, and reads
            // each one's stored user-defined zone. Example: nodes storing "Zone A", "Zone A" and
            // nothing, plus the node storing "Zone B", give ["Zone A", "Zone B"]. Distinct keeps
            // first-seen order, and nulls are dropped.
            return _calculator.GetSources(_data.AllAuxProviders, changedNode)
                .Where(s => s.HubProduct != null && _data.GetProductInfo(s.HubProduct).AuxHandler.GetPossibleValues(node) == null)
                .SelectMany(s => s.Node.Connections[s.InterfaceToHub.Id].Nodes)
                .SelectMany(s => _data.GetPowerUpConnections(s))
                .SelectMany(s => s.Nodes)
                .AddToTail(node)
                .Select(s => s.PropertyBag.InternalStorage.ContainsKey(FireModelDefinitions.ZoneUserDefinedProperty)
                    ? (string)s.PropertyBag.InternalStorage[FireModelDefinitions.ZoneUserDefinedProperty]
                    : null)
                .Distinct()
                .Where(z => z != null)
                .ToList();
        }
    }
}
