/*
 * Drives a node's predefined zone property from the zone values that its aux power handler offers.
 * Each method gets the node's aux handler from the calculator through the private
 * GetPossibleValues. Those values fill the property's choice list and are used for validation.
 * When the aux power source property changes, the zone property is enabled only for a non-empty
 * list, and it is moved to the handler's default if its value is no longer offered.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class ZonePredefinedHandler : IDefaultValueProvider, IPossibleValuesProvider, IRuntimeChangePropertyObserver, IPropertyValidator
    {
        private readonly PowerSchemeCalculator _calculator;
        private readonly ILocalizationService _localizationService;
        private readonly IRuntimeChangeController _changeSubscriber;
        private readonly ILanguageService _languageService;

        public ZonePredefinedHandler(PowerSchemeCalculator calculator,
            ILocalizationService localizationService, IRuntimeChangeController changeSubscriber, ILanguageService languageService)
        {
            _calculator = calculator;
            _localizationService = localizationService;
            _changeSubscriber = changeSubscriber;
            _languageService = languageService;
            _changeSubscriber.SubscribePropertyChanged(FireModelDefinitions.AuxPowerSourceProperty, this);
        }

        public object GetDefaultValue(Node node, PropertyDefinition propertyDefinition)
        {
            return null;
        }

        public IEnumerable<PossibleValue> GetPossibleValues(Node node, PropertyDefinition propertyDefinition)
        {
            string[] possibleValues = GetPossibleValues(node, out IAuxPowerHandler _);
            if (possibleValues != null)
            {
                return possibleValues.Select(s => new PossibleValue
                {
                    Value = s,
                    DisplayNameProvider = new DisplayNameProvider(_localizationService, _languageService, s)
                });
            }
            return Enumerable.Empty<PossibleValue>();
        }

        public bool ValidateValue(Node node, PropertyDefinition propertyDefinition, ref object value)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(propertyDefinition);

            if (value == null)
            {
                // A null zone is always accepted and left unchanged.
                return true;
            }

            ArgumentChecker.ThrowIfNullFast(node);
            string zone = (string)value;
            string[] possibleValues = GetPossibleValues(node, out IAuxPowerHandler _);
            // A null list, meaning no handler, accepts any zone, while an empty list rejects every
            // zone. Example: with "Zone 1" and "Zone 2" offered, the value "Zone 3" and a stored
            // "Zone 1" turn value into "Zone 1" and return false. With nothing stored, value
            // becomes "Zone 1" as the first entry.
            if (possibleValues != null && !possibleValues.Contains(zone))
            {
                //reset Zone to the last stored value or the first possible value
                if (node.PropertyBag.InternalStorage.TryGetValue(FireModelDefinitions.ZonePredefinedProperty, out object lastValue)
                    && lastValue != null)
                {
                    value = lastValue;
                }
                else
                {
                    value = possibleValues.FirstOrDefault();
                }
                // The replacement value goes back to the caller through the ref parameter
                // alongside the false result.
                return false;
            }

            return true;
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            Node node = change.Node;
            string[] possibleValues = GetPossibleValues(node, out IAuxPowerHandler handler);
            // An empty list is treated like having no handler, so the property stays disabled.
            bool isAuxPowerSupplyUsed = possibleValues != null && possibleValues.Length > 0;
            node.PropertyBag.EnableProperty(FireModelDefinitions.ZonePredefinedProperty, isAuxPowerSupplyUsed);

            if (isAuxPowerSupplyUsed)
            {
                string currentValue = node.PropertyBag.GetProperty<string>(FireModelDefinitions.ZonePredefinedProperty);
                if (!possibleValues.Contains(currentValue))
                {
                    // The default comes from the handler for the node's current power source, as
                    // the calculator reports it.
                    string defaultValue = handler.GetDefaultValue(node, _calculator.GetNodeSource(node));
                    node.PropertyBag.SetProperty(FireModelDefinitions.ZonePredefinedProperty, defaultValue);
                }
                else
                {
                    // The value is still valid and so unchanged, meaning no setter raises a
                    // change; a property change for the zone property is raised here explicitly
                    // instead.
                    _changeSubscriber.PropertyChanged(new RuntimeChangeProperty(node, FireModelDefinitions.ZonePredefinedProperty), context);//for notify sections observers (SDF-7875)
                }
            }
        }

        private string[] GetPossibleValues(Node node, out IAuxPowerHandler handler)
        {
            // A node without an aux source has no handler and so no possible values.
            handler = _calculator.GetAuxHandler(node);
            return handler?.GetPossibleValues(node);
        }
    }
}
