/*
 * Declares retrieval of the range of possible values for a property on a node.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPropertyValuesRangeProvider
    {
        ValuesRange GetPossibleValuesRange(Node node, PropertyDefinition propertyDefinition);
    }
}
