/*
 * Derives a default from the node's product attribute "PropertyDefaultValue". That attribute is a
 * comma-separated list of entries of the form propertyId/value, with an optional third part that
 * restricts an entry to certain project countries. Results are cached per product Ctn, property id
 * and current country, and the attribute id is looked up once on first use. When no applicable
 * entry exists, the constructor's value is returned; otherwise the text is parsed to the type of
 * that value.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

internal class DefaultPropertyValueProvider : IDefaultValueProvider
{
    private readonly object _defaultValue;

    /// <summary>
    /// -1 marks that the attribute id has not been looked up yet.
    /// </summary>
    private int _defaultPropertyValueAttribute = -1;

    /// <summary>
    /// Entries are never removed. Because the country is part of the key, a change of project
    /// country leads to a fresh lookup rather than a cached result from another country.
    /// </summary>
    private readonly Dictionary<string, object> _cache = new();

    public DefaultPropertyValueProvider(object defaultValue)
    {
        _defaultValue = defaultValue;
    }

    public object GetDefaultValue(Node node, PropertyDefinition propertyDefinition)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        ArgumentChecker.ThrowIfNullFast(propertyDefinition);
        if (_defaultPropertyValueAttribute < 0)
        {
            _defaultPropertyValueAttribute = node.RuntimeContext.Helper.GetAttributeId("PropertyDefaultValue");
        }

        // Example key: Ctn "A1", property "Size" and country "DE" give "A1$Size$DE".
        var key = $"{node.ProductInfo.Ctn}${propertyDefinition.PropertyId}${CurrentCountry(node)}";
        if (_cache.ContainsKey(key))
        {
            return _cache[key];
        }

        var defaultValue = GetValue(node, propertyDefinition.PropertyId);
        if (defaultValue == null)
        {
            // no default value set for this ctn -> return system default
            _cache.Add(key, _defaultValue);
            return _defaultValue;
        }

        var parsedValue = ParseValue(defaultValue);
        _cache.Add(key, parsedValue);
        return parsedValue;
    }

    /// <summary>
    /// This method checks if the default value for a ctn can be applied by the current country.
    /// </summary>
    /// <param name="node">The node in question.</param>
    /// <param name="countries">All countries this default value can be applied by.</param>
    /// <returns></returns>
    private bool DefaultValueIsValidForCurrentProjectCountry(Node node, string countries)
    {
        // One wrapping character is stripped from each end before splitting on ';'. For example,
        // "[DE;AT]" becomes "DE;AT" and matches "DE" or "AT". An empty or whitespace-only part
        // applies to every country.
        return string.IsNullOrWhiteSpace(countries) || countries.Substring(1, countries.Length - 2).Split(';').Contains(CurrentCountry(node));
    }

    private string CurrentCountry(Node node)
    {
        return node.RuntimeContext.Runtime.Root.PropertyBag.GetProperty<string>("ProjectCountry");
    }

    private string GetValue(Node node, string propertyId)
    {
        if (node.ProductInfo.Attributes.TryGet(_defaultPropertyValueAttribute, out string value))
        {
            // Matching is by the prefix propertyId + "/", so "Size/10" matches "Size" but not
            // "SizeMax". Only the first matching entry is considered; if it is restricted to other
            // countries, later entries for the same property are not tried.
            var property = value.Split(',')
                .Select(s => s.Trim())
                .FirstOrDefault(p => p.StartsWith(propertyId + "/"));
            if (property != null)
            {
                var propertyParts = property.Split('/');
                // Example: "Size/10" yields "10" for any country, while "Size/10/[DE]" yields "10"
                // only when the project country is "DE". Parts beyond the third are ignored.
                if (propertyParts.Count() == 2 || propertyParts.Count() > 2 && DefaultValueIsValidForCurrentProjectCountry(node, propertyParts[2]))
                {
                    return propertyParts[1];
                }
            }
        }
        return null;
    }

    private object ParseValue(string value)
    {
        // Parsing follows the runtime type of the constructor's default, and text that fails to
        // parse becomes that type's zero or false rather than the constructor's value. Decimal and
        // double accept only digits and a decimal point in invariant culture, so "1.5" parses but
        // "-1.5" or "1,5" gives 0.
        if (_defaultValue is decimal)
        {
            if (decimal.TryParse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture.NumberFormat, out var parsedValue))
            {
                return parsedValue;
            }

            return 0m;
        }
        if (_defaultValue is double)
        {
            if (double.TryParse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture.NumberFormat, out var parsedValue))
            {
                return parsedValue;
            }

            return 0d;
        }
        if (_defaultValue is int)
        {
            // int.TryParse here uses the current culture and the default integer style.
            if (int.TryParse(value, out var parsedValue))
            {
                return parsedValue;
            }

            return 0;
        }
        if (_defaultValue is bool)
        {
            if (bool.TryParse(value, out var parsedValue))
            {
                return parsedValue;
            }

            return false;
        }

        // Any other default type receives the raw text unchanged.
        return value;
    }
}
