namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Supplies the starting value of a property for a given node.
    /// </summary>
    public interface IDefaultValueProvider
    {
        /// <summary>
        /// Get the default value for the given node and property.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="propertyDefinition">The property.</param>
        /// <returns>The default value.</returns>
        object GetDefaultValue(Node node, PropertyDefinition propertyDefinition);
    }
}
