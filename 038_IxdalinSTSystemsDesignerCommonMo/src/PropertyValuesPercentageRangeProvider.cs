namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Provides the values range for a property value from 0 to 100 percent  
    /// </summary>
    internal class PropertyValuesPercentageRangeProvider : IPropertyValuesRangeProvider
    {
        private readonly ValuesRange _range;

        /// <summary>
        /// A fixed, shared range of 0 to 100 for every node and property.
        /// </summary>
        public PropertyValuesPercentageRangeProvider() => 
            _range = new ValuesRange(0, 100);

        public ValuesRange GetPossibleValuesRange(Node node, PropertyDefinition propertyDefinition) => 
            _range;
    }
}
