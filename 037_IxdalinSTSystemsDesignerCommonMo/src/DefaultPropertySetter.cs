/*
 * Writes property values inside a runtime transaction and reports each change to the change
 * controller with both old and new values. SetValue validates the incoming value first and skips
 * the transaction entirely when the validated value equals the current one. Undo writes a given
 * value straight into storage, with no transaction or notification.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

public class DefaultPropertySetter : IPropertySetter
{
    private readonly IRuntimeChangeController _changeController;
    private readonly IRuntime _runtime;

    public DefaultPropertySetter(IRuntimeChangeController changeController, IRuntime runtime)
    {
        _changeController = changeController;
        _runtime = runtime;
    }

    public static bool PropertyValuesEquals(object obj1, object obj2)
    {
        // Two nulls are equal and null never equals a non-null; otherwise the first object's
        // Equals decides. For example, boxed 5 equals 5, but 5 does not equal 5m.
        return (obj1 == null) ? obj1 == obj2 : obj1.Equals(obj2);
    }

    public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
    {
        ArgumentChecker.ThrowIfNullFast(propertyDefinition);
        // The old value is read through the getter, so a property that has only a default is
        // compared against that default.
        var oldValue = propertyDefinition.Getter.GetValue(node, propertyDefinition);
        propertyDefinition.Validator?.ValidateValue(node, propertyDefinition, ref newValue);
        if (!PropertyValuesEquals(oldValue, newValue))
        {
            _runtime.DoTransactionInCurrent(
                context =>
                    {
                        node.PropertyBag.InternalStorage[propertyDefinition.PropertyId] = newValue;
                        _changeController.PropertyChanged(
                            new RuntimeChangeProperty(node, propertyDefinition.PropertyId, oldValue, newValue, false),
                            context);
                    },
                nameof(SetValue));
            // True means a change was written; false means the validated value already matched.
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
        ArgumentChecker.ThrowIfNullFast(change);
        ArgumentChecker.ThrowIfNullFast(propertyDefinition);
        change.Node.PropertyBag.InternalStorage[propertyDefinition.PropertyId] = valueToSet;
    }
}
