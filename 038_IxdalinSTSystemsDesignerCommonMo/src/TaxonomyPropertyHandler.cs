/*
 * Binds a product and an interface to the taxonomy property service and forwards value reads and
 * writes with both. It also turns string values into display text through an optional aspects
 * table keyed by value, then by language code.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class TaxonomyPropertyHandler : IPropertyGetter, IPropertySetter, IPropertyFormatter
    {
        public TaxonomyPropertyHandler(ITaxonomyPropertyService taxonomyPropertyService, ProductInfo product, InterfaceInfo interfaceInfo, Dictionary<string, Dictionary<string, string>> aspects = null)
        {
            _taxonomyPropertyService = taxonomyPropertyService;
            _product = product;
            _interfaceInfo = interfaceInfo;
            _aspects = aspects;
        }

        public string GetString(PropertyDefinition propertyDefinition, string languageCode, object value)
        {
            // Aspects default to null and the value may not be a string; both fall through to
            // the plain value.
            if (_aspects != null && value is string key && _aspects.TryGetValue(key, out Dictionary<string, string> s))
            {
                // A language code missing for this key makes the dictionary indexer throw
                // KeyNotFoundException. Example: value "A" with aspects {"A": {"en": "Alpha"}} and
                // code "en" gives "Alpha".
                return s[languageCode];
            }

            // A value without an aspects entry is returned as is if it is a string, and as null
            // otherwise.
            return value as string;
        }

        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {
            return _taxonomyPropertyService.GetValue(node, _product, _interfaceInfo, propertyDefinition);
        }

        public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
        {
            return _taxonomyPropertyService.SetValue(node, _product, _interfaceInfo, propertyDefinition, newValue);
        }

        public void Undo(RuntimeChangeProperty change, object valueToSet, bool undo, PropertyDefinition propertyDefinition)
        {
        }

        private ITaxonomyPropertyService _taxonomyPropertyService;
        private ProductInfo _product;
        private InterfaceInfo _interfaceInfo;
        private readonly Dictionary<string, Dictionary<string, string>> _aspects;
    }
}
