namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The fixed values of a drop-down or check box property, turned into possible values by a handler.
    /// </summary>
    public class PossibleValuesStorage : IPossibleValuesProvider
    {
        private readonly IPossibleValuesHandler _handler;

        public PossibleValuesStorage(IPossibleValuesHandler handler, params object[] values)
        {
            _handler = handler;
            Values = values;
        }

        public object[] Values { get; }

        public IEnumerable<PossibleValue> GetPossibleValues(Node node, PropertyDefinition propertyDefinition)
        {
            return _handler.GetPossibleValues(node, propertyDefinition, Values);
        }
    }
}
