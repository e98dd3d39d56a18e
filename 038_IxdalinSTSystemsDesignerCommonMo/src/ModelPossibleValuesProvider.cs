/*
 * Serves default and possible values for a property from a product attribute that lists
 * per-property definitions. The first request for a product and property parses the definition,
 * infers one type for all its values, converts them and caches the result. Later requests read the
 * cache. Each possible value gets display text: either the string itself or the value run through
 * the definition's format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class ModelPossibleValuesProvider : IModelPossibleValuesProvider, IDefaultValueProvider, IPossibleValuesProvider
    {
        /// <summary>
        /// Id of the attribute holding comma-separated definitions in the form
        /// propertyId/values/default/format.
        /// </summary>
        private readonly int _possibleValuesAttributeId;
        private readonly ILocalizationService _localizationService;
        private readonly ILanguageService _languageService;
        /// <summary>
        /// Entries keyed by product id and property id; searched linearly and never cleared.
        /// </summary>
        private readonly List<ModelPropertyValuesInfo> _cache = new List<ModelPropertyValuesInfo>();

        public ModelPossibleValuesProvider(IModelHelper modelHelper, ILocalizationService localizationService, ILanguageService languageService)
        {
            _possibleValuesAttributeId = modelHelper.GetAttributeId("PropertyPossibleValues");
            _localizationService = localizationService;
            _languageService = languageService;
        }        

        public object GetDefaultValue(Node node, PropertyDefinition propertyDefinition)
        {
            return GetModelValuesInfo(node, propertyDefinition)?.DefaultValue;
        }

        public IEnumerable<PossibleValue> GetPossibleValues(Node node, PropertyDefinition propertyDefinition)
        {
            // info is null for undefined properties, which yields no values.
            var info = GetModelValuesInfo(node, propertyDefinition);
            if (info == null)
            {
                return Enumerable.Empty<PossibleValue>();
            }
            return info.PossibleValues.Select(value => new PossibleValue
            {
                Value = value,
                DisplayNameProvider = new DisplayNameProvider(_localizationService, _languageService, value is string ? value.ToString() : string.Format(info.StringFormat, value))
            });
        }

        private ModelPropertyValuesInfo GetModelValuesInfo(Node node, PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(propertyDefinition);

            // A product with no matching definition adds nothing to the cache, so it is parsed
            // again on each request and yields null.
            Func<ModelPropertyValuesInfo, bool> predicate = info => info.ProductId == node.ProductInfo.Id && info.PropertyId == propertyDefinition.PropertyId;
            if (!_cache.Any(predicate))
            {
                ReadToCache(node, propertyDefinition);
            }

            return _cache.FirstOrDefault(predicate);
        }

        private void ReadToCache(Node node, PropertyDefinition propertyDefinition)
        {
            if (node.ProductInfo.Attributes.TryGet(_possibleValuesAttributeId, out string definitions))
            {
                // The trailing '/' in the prefix stops 'Speed' from matching a 'SpeedMax/...'
                // entry. Entries are separated by commas, so no value can contain a comma.
                string definition = definitions.Split(',').Select(s => s.Trim()).FirstOrDefault(p => p.StartsWith($"{propertyDefinition.PropertyId}/"));
                if (definition != null)
                {
                    // Splitting into at most four parts lets the format keep its own slashes, as
                    // in '{0} m/s'.
                    var parts = definition.Split(new[] { '/' }, 4);
                    var possibleValues = parts[1].Split(';');
                    // The default falls back to the first listed value, and the format to "{0}".
                    // Example: "Speed/1;2;3//{0} m/s" gives an empty default, which falls back
                    // to the first listed value for numeric types.
                    var type = ResolveDataType(possibleValues);
                    // A string property keeps an explicitly empty default; a missing third part
                    // falls back to the first listed value.
                    var defaultValue = parts.Length > 2 && (parts[2].Length > 0 || type == typeof(string)) ? parts[2] : possibleValues[0];
                    var stringFormat = parts.Length > 3 ? parts[3] : "{0}";
                    _cache.Add(new ModelPropertyValuesInfo(node.ProductInfo.Id, propertyDefinition.PropertyId,
                        Convert.ChangeType(defaultValue, type, CultureInfo.InvariantCulture),
                        possibleValues.Select(str => Convert.ChangeType(str, type, CultureInfo.InvariantCulture)).ToList(),
                        stringFormat));
                }
            }
        }

        private Type ResolveDataType(string[] values)
        {
            Type type = typeof(string);

            // int is tried across all values first; if any value fails, decimal with only a
            // decimal point allowed; otherwise string. Example: '1;2' is int, '1;2.5' is decimal,
            // '1;high' is string.
            if (values.All(v => int.TryParse(v, out var c)))
            {
                type = typeof(int);
            }
            else if(values.All(v => decimal.TryParse(v, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var c)))
            {
                type = typeof(decimal);
            }
            
            return type;
        }
     
        private class ModelPropertyValuesInfo
        {
            public ModelPropertyValuesInfo(int productId, string propertyId, object defaultValue, List<object> possibleValues, string stringFormat)
            {
                ProductId = productId;
                PropertyId = propertyId;
                DefaultValue = defaultValue;
                PossibleValues = possibleValues;
                StringFormat = stringFormat;
            }

            public int ProductId { get; }
            public string PropertyId { get; }
            public object DefaultValue { get; }
            public List<object> PossibleValues { get; }
            public string StringFormat { get; }
        }
    }
}
