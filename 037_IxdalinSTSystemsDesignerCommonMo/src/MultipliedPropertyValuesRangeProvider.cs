/*
 * Computes a permitted value range whose minimum and maximum can each be scaled by an integer
 * property of the node. Example: a minimum of 0.5 with a multiplier property value of 4 gives 2.0.
 * When the property is missing or not an int, the unscaled bound is used.
 */
#nullable enable

using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

public class MultipliedPropertyValuesRangeProvider : IPropertyValuesRangeProvider
{
    private readonly string? _minimalMultiplierProperty;
    private readonly string? _maximalMultiplierProperty;
    private readonly decimal? _minValue;
    private readonly decimal? _maxValue;

    public MultipliedPropertyValuesRangeProvider(decimal? min, string? minimumMultiplierProperty, decimal? max, string? maximalMultiplierProperty)
    {
        _minValue = min;
        _minimalMultiplierProperty = minimumMultiplierProperty;
        _maxValue = max;
        _maximalMultiplierProperty = maximalMultiplierProperty;
    }

    public ValuesRange GetPossibleValuesRange(Node node, PropertyDefinition propertyDefinition)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        var min = _minValue;
        // Scaling applies only when both the multiplier property name and the base bound are set;
        // a null bound is passed through unchanged.
        if (_minimalMultiplierProperty != null && _minValue.HasValue)
        {
            // The cast "as int?" yields null for a boxed value of any other type, such as long or
            // decimal, so those values do not scale.
            var minimumMultiplierPropertyValue = node.PropertyBag.GetProperty(_minimalMultiplierProperty) as int?;
            min = minimumMultiplierPropertyValue.HasValue ? (decimal)minimumMultiplierPropertyValue.Value * min : min;
        }

        var max = _maxValue;
        if (_maximalMultiplierProperty != null && _maxValue.HasValue)
        {
            var maximalMultiplierPropertyValue = node.PropertyBag.GetProperty(_maximalMultiplierProperty) as int?;
            max = maximalMultiplierPropertyValue.HasValue ? (decimal)maximalMultiplierPropertyValue.Value * max : max;
        }

        return new ValuesRange(min, max);
    }
}
