namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Validates a numeric property: a value outside the range given for the node is set to the
    /// nearest limit (in the property's own type).
    /// </summary>
    public class RangeValidationPropertyHandler : IPropertyValidator
    {
        private readonly IPropertyValuesRangeProvider _rangeProvider;

        public RangeValidationPropertyHandler(IPropertyValuesRangeProvider rangeProvider)
        {
            _rangeProvider = rangeProvider;
        }

        public bool ValidateValue(Node node, PropertyDefinition propertyDefinition, ref object value)
        {
            if (!(value is IConvertible) || value is string || value is bool)
            {
                return true;
            }

            var range = _rangeProvider.GetPossibleValuesRange(node, propertyDefinition);
            if (range == null)
            {
                return true;
            }

            var number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            var limited = range.Limit(number);
            if (limited == number)
            {
                return true;
            }

            value = Convert.ChangeType(limited, value.GetType(), CultureInfo.InvariantCulture);
            return false;
        }
    }
}
