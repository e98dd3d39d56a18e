/*
 * Reads minimum and maximum limits for a property from a product attribute and caches them per
 * product and property. The first request parses the comma-separated definitions, finds the
 * property's entry and splits its range at the delimiting minus. Later requests return the cached
 * range.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Provides the values range for a property value according to product model  
    /// </summary>
    internal class PropertyValuesModelRangeProvider : IPropertyValuesRangeProvider
    {
        private class PropertyValuesRange
        {
            public PropertyValuesRange(int productId, string propertyId, ValuesRange range)
            {
                ProductId = productId;
                PropertyId = propertyId;
                Range = range;
            }

            public int ProductId { get; }
            public string PropertyId { get; }
            public ValuesRange Range { get; }
        }

        private readonly int _propertiesRangeAttributeId;
        
        /// <summary>
        /// Ranges with no limits are cached too, so each product and property is parsed only once.
        /// </summary>
        private readonly List<PropertyValuesRange> _cache = new List<PropertyValuesRange>();

        public PropertyValuesModelRangeProvider(IModelHelper helper) => 
            _propertiesRangeAttributeId = helper.GetAttributeId("PropertyValueRange");

        public ValuesRange GetPossibleValuesRange(Node node, PropertyDefinition propertyDefinition)
        {
            var propertyValuesRange = _cache.FirstOrDefault(propertyRange => propertyRange.PropertyId == propertyDefinition.PropertyId && propertyRange.ProductId == node.ProductInfo.Id);
            if (propertyValuesRange == null)
            {
                var modelValuesRange = ReadModelRangeLimits(node, propertyDefinition);
                propertyValuesRange = new PropertyValuesRange(node.ProductInfo.Id, propertyDefinition.PropertyId, modelValuesRange);

                _cache.Add(propertyValuesRange);
            }

            return propertyValuesRange.Range;
        }

        /// <summary>
        /// Entry format "propertyId/min-max", where either side may be empty. Example: "Temp/-40"
        /// gives no minimum and a maximum of 40. A leading minus is read as the delimiter only when
        /// no further '-' follows it, and a definition without '-' gives no limits.
        /// </summary>
        private ValuesRange ReadModelRangeLimits(Node node, PropertyDefinition propertyDefinition)
        {
            decimal? min = null;
            decimal? max = null;

            if (node.ProductInfo.Attributes.TryGet(_propertiesRangeAttributeId, out string definitions))
            {
                // Matches on 'propertyId/' so that a longer property id with the same beginning is
                // not picked.
                string definition = definitions.Split(',').Select(s => s.Trim()).FirstOrDefault(p => p.StartsWith($"{propertyDefinition.PropertyId}/"));
                
                if (definition != null)
                {
                    // Only the text between the first and second slash forms the range.
                    var rangeDefinition = definition.Split('/')[1];
                    // Examples: '5-10' splits at index 1 into 5 and 10. '-40-10' starts with a
                    // single minus, so the next '-' at index 3 splits it into -40 and 10. '10--5'
                    // splits at index 2 into 10 and -5. '--5' starts with two minuses, so it falls
                    // back to index 0 and gives no minimum and a maximum of -5.
                    var delimeterPosition = rangeDefinition.StartsWith("-") && !rangeDefinition.StartsWith("--") ? rangeDefinition.IndexOf('-', 1) : -1;
                    if (delimeterPosition < 0)
                        delimeterPosition = rangeDefinition.IndexOf('-');
                    if (delimeterPosition >= 0)
                    {
                        var minRange = rangeDefinition.Substring(0, delimeterPosition);
                        var maxRange = rangeDefinition.Substring(delimeterPosition + 1);
                    
                        // Conversion uses the invariant culture, so a decimal point is expected.
                        min = string.IsNullOrEmpty(minRange) ? null : (decimal?)Convert.ToDecimal(minRange, CultureInfo.InvariantCulture);
                        max = string.IsNullOrEmpty(maxRange) ? null : (decimal?)Convert.ToDecimal(maxRange, CultureInfo.InvariantCulture);
                    }
                }
            }

            return new ValuesRange(min, max);
        }
    }
}
