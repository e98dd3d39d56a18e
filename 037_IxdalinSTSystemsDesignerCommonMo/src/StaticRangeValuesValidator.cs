namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Keeps a numeric option value between fixed limits (a null limit is open).
    /// </summary>
    public class StaticRangeValuesValidator : IStaticValuesValidator
    {
        private readonly ValuesRange _range;

        public StaticRangeValuesValidator(decimal? min, decimal? max)
        {
            _range = new ValuesRange(min, max);
        }

        public void ValidateValue(ref object value)
        {
            if (!(value is IConvertible) || value is string || value is bool)
            {
                return;
            }

            var number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            var limited = _range.Limit(number);
            if (limited != number)
            {
                value = Convert.ChangeType(limited, value.GetType(), CultureInfo.InvariantCulture);
            }
        }
    }
}
