/*
 * Declares reading one property value from a node, given its definition, as an object.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPropertyGetter
    {
        object GetValue(Node node, PropertyDefinition propertyDefinition);
    }
}
