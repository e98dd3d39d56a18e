/*
 * Prepares a property when a node is created or loaded, and reports it to the change controller as
 * an initial change. During loading, or when the node already stores a value, the current value is
 * read through the getter, validated, written back only if validation altered it, and announced.
 * Otherwise the provider's default is validated, stored and announced. Both paths pass a null old
 * value and true as the last flag.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

public class DefaultPropertyInitializer : IPropertyInitializer
{
    private readonly IRuntimeChangeController _changeController;

    public DefaultPropertyInitializer(IRuntimeChangeController runtimeChangeController)
    {
        _changeController = runtimeChangeController;
    }

    public void Initialize(Node node, PropertyDefinition propertyDefinition, bool loading, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        ArgumentChecker.ThrowIfNullFast(propertyDefinition);
        if (loading || node.PropertyBag.InternalStorage.ContainsKey(propertyDefinition.PropertyId))
        {
            // When loading a node that stores nothing, the getter falls back to the default
            // provider, and that default is stored only if validation changes it.
            var oldValue = propertyDefinition.Getter.GetValue(node, propertyDefinition);
            var newValue = oldValue;
            propertyDefinition.Validator?.ValidateValue(node, propertyDefinition, ref newValue);
            if (!DefaultPropertySetter.PropertyValuesEquals(newValue, oldValue))
            {
                node.PropertyBag.InternalStorage[propertyDefinition.PropertyId] = newValue;
            }

            _changeController.PropertyChanged(
                new RuntimeChangeProperty(node, propertyDefinition.PropertyId, null, newValue, true),
                context);
        }
        else
        {
            var defaultValue = propertyDefinition.DefaultValueProvider.GetDefaultValue(node, propertyDefinition);
            propertyDefinition.Validator?.ValidateValue(node, propertyDefinition, ref defaultValue);
            node.PropertyBag.InternalStorage[propertyDefinition.PropertyId] = defaultValue;
            _changeController.PropertyChanged(
                new RuntimeChangeProperty(node, propertyDefinition.PropertyId, null, defaultValue, true),
                context);
        }
    }
}
