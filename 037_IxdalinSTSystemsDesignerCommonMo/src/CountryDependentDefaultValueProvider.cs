/*
 * Picks a default from a per-country table keyed by the root node's "ProjectCountry" property, and
 * falls back to a single default when the country has no entry.
 */
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

public class CountryDependentDefaultValueProvider : IDefaultValueProvider
{
    private readonly object _defaultValue;
    private readonly Dictionary<string, object> _countrySpecificValues;

    public CountryDependentDefaultValueProvider(object defaultValue, Dictionary<string, object> countrySpecificValues)
    {
        _defaultValue = defaultValue;
        _countrySpecificValues = countrySpecificValues;
    }

    public object GetDefaultValue(Node node, PropertyDefinition propertyDefinition)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        var localProjectCountry = node.RuntimeContext.Runtime.Root.PropertyBag.GetProperty<string>("ProjectCountry");
        // Example: with a table of {"DE": 5} and a default of 3, country "DE" yields 5 and "FR"
        // yields 3. A null country makes TryGetValue throw.
        return _countrySpecificValues.TryGetValue(localProjectCountry, out var value) ? value : _defaultValue;
    }
}
