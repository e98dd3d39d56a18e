/*
 * Declares validation that returns a bool and takes the value by ref, so an implementation can
 * replace it.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPropertyValidator
    {
        bool ValidateValue(Node node, PropertyDefinition propertyDefinition, ref object value);
    }
}
