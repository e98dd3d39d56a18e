/*
 * Range provider that returns the same fixed bounds for every node and property, ignoring both
 * arguments. A null bound passes through unchanged, and each call builds a new ValuesRange.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class ExplicitPropertyValuesModelRangeProvider : IPropertyValuesRangeProvider
    {
        private readonly int? _min;
        private readonly int? _max;

        public ExplicitPropertyValuesModelRangeProvider(int? min, int? max)
        {
            _min = min;
            _max = max;
        }

        public ValuesRange GetPossibleValuesRange(Node node, PropertyDefinition propertyDefinition)
        {
            return new ValuesRange(_min, _max);
        }
    }
}
