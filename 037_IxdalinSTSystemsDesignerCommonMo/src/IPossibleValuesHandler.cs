using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Computes the selectable values of a property for a node from given values.
    /// </summary>
    public interface IPossibleValuesHandler
    {
        /// <summary>
        /// Gets the possible values for the property and the node.
        /// </summary>
        /// <param name="node">The concerned node.</param>
        /// <param name="propertyDefinition">The concerned property.</param>
        /// <param name="values">The values.</param>
        /// <returns> A collection of possible values.</returns>
        IEnumerable<PossibleValue> GetPossibleValues(Node node, PropertyDefinition propertyDefinition, object[] values);
    }
}
