/*
 * Supplies one fixed sequence of possible values for every node and property.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class TaxonomyPossibleValuesProvider : IPossibleValuesProvider
    {
        public TaxonomyPossibleValuesProvider(IEnumerable<PossibleValue> values)
        {
            _values = values;
        }

        public IEnumerable<PossibleValue> GetPossibleValues(Node node, PropertyDefinition propertyDefinition)
        {
            // The node and the definition are ignored; the stored sequence is returned as it was
            // passed in, without a copy.
            return _values;
        }

        private IEnumerable<PossibleValue> _values;
    }
}
