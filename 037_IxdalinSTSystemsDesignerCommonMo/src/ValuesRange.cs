namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The lower and upper limit of a numeric value; a null limit is open.
    /// </summary>
    public class ValuesRange
    {
        public ValuesRange(decimal? min, decimal? max)
        {
            Min = min;
            Max = max;
        }

        public decimal? Min { get; }

        public decimal? Max { get; }

        /// <summary>
        /// Brings the value into the range.
        /// </summary>
        public decimal Limit(decimal value)
        {
            if (Min.HasValue && value < Min.Value)
            {
                return Min.Value;
            }

            if (Max.HasValue && value > Max.Value)
            {
                return Max.Value;
            }

            return value;
        }
    }
}
