using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Lists the selectable values of a property for a node.
    /// </summary>
    public interface IPossibleValuesProvider
    {
        /// <summary>
        /// Gets the possible values for the various properties.
        /// </summary>
        /// <param name="node">The concerned node.</param>
        /// <param name="propertyDefinition">The concerned property.</param>
        /// <returns> A collection of possible values.</returns>
        IEnumerable<PossibleValue> GetPossibleValues(Node node, PropertyDefinition propertyDefinition);
    }
}
