/*
 * Produces a view of another stored decimal property, divided by a divisor (1000 by default) and
 * rounded to two places. Example: 12345m gives 12.34, because Math.Round rounds midpoints to even.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

public class DividingPropertyHandler : IPropertyGetter
{
    private readonly string _propertyName;
    private readonly int _dividerValue;

    public DividingPropertyHandler(string propertyName, int dividerValue = 1000)
    {
        _propertyName = propertyName;
        _dividerValue = dividerValue;
    }

    public object GetValue(Node node, PropertyDefinition propertyDefinition)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        if (node.PropertyBag.InternalStorage.TryGetValue(_propertyName, out var value) && value is decimal doubleValue)
        {
            return Math.Round(doubleValue / _dividerValue, 2);
        }

        // A missing or non-decimal source yields the int 0, not a decimal.
        return 0;
    }
}
