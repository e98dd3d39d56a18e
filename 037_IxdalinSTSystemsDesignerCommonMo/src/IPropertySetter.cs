/*
 * Declares writing a property value, with success reported as a bool, and applying a recorded
 * property change together with a value and an undo flag.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPropertySetter
    {
        bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue);

        void Undo(
            RuntimeChangeProperty change,
            object valueToSet,
            bool undo,
            PropertyDefinition propertyDefinition);
    }
}
