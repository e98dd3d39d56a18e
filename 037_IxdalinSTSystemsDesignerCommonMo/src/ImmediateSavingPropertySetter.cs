/*
 * Sets property values with the same validate, compare, store and notify steps as
 * DefaultPropertySetter. It opens the transaction on the node's own runtime under its own
 * transaction name. The wrapped DefaultPropertySetter is used only for Undo.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

/// <summary>
/// Property setter that combines setting the value and saving it to the settings directly.
/// </summary>
public class ImmediateSavingPropertySetter : IPropertySetter
{
    private readonly DefaultPropertySetter _setter;
    private readonly IRuntimeChangeController _changeController;

    public ImmediateSavingPropertySetter(DefaultPropertySetter setter, IRuntimeChangeController changeController)
    {
        _setter = setter;
        _changeController = changeController;
    }

    public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
    {
        ArgumentChecker.ThrowIfNullFast(propertyDefinition);
        // The old value is read before validation, so the change record holds what the getter
        // returned, which may be a computed default.
        var oldValue = propertyDefinition.Getter.GetValue(node, propertyDefinition);
        propertyDefinition.Validator?.ValidateValue(node, propertyDefinition, ref newValue);
        if (!DefaultPropertySetter.PropertyValuesEquals(oldValue, newValue))
        {
            node.RuntimeContext.Runtime.DoTransactionInCurrent(
                context =>
                    {
                        node.PropertyBag.InternalStorage[propertyDefinition.PropertyId] = newValue;
                        _changeController.PropertyChanged(
                            new RuntimeChangeProperty(node, propertyDefinition.PropertyId, oldValue, newValue, false),
                            context);
                    },
                "ImmediateSavingTransactionName");
            // True only when the validated value differs from the old one; otherwise no
            // transaction is opened.
            return true;
        }

        return false;
    }

    public void Undo(
        RuntimeChangeProperty change,
        object valueToSet,
        bool undo,
        PropertyDefinition propertyDefinition)
    {
        _setter.Undo(change, valueToSet, undo, propertyDefinition);
    }
}
