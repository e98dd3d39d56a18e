/*
 * Holds values whose text is produced on demand for each language by a getter delegate.
 * LocalizedValue binds a node to that delegate and uses a null language code for its default text,
 * equality and hash. LocalizedValueHandler stores a LocalizedValue in the node's storage the first
 * time the property is read and returns that stored object on later calls. It also formats a value
 * by asking it for a specific language.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

public class LocalizedValue
{
    private readonly Func<Node, string, object> _getter;
    private readonly Node _node;

    public LocalizedValue(Node node, Func<Node, string, object> getter)
    {
        _getter = getter;
        _node = node;
    }

    public object GetLocalized(string languageCode)
    {
        return _getter(_node, languageCode);
    }

    public override string ToString()
    {
        // The default text uses a null language code; a getter that returns null makes this throw.
        return _getter(_node, null).ToString();
    }

    public override bool Equals(object obj)
    {
        // Two values are equal when both are LocalizedValue and their default texts match, even if
        // they belong to different nodes or getters.
        return obj is LocalizedValue && (ReferenceEquals(this, obj) || obj.ToString() == ToString());
    }

    public override int GetHashCode()
    {
        // The hash follows the same default text, keeping it consistent with Equals.
        return ToString().GetHashCode();
    }
}

public class LocalizedValueHandler : IPropertyFormatter, IDefaultValueProvider
{
    private readonly Func<Node, string, object> _getter;

    public LocalizedValueHandler(Func<Node, string, object> getter)
    {
        _getter = getter;
    }

    public object GetDefaultValue(Node node, PropertyDefinition propertyDefinition)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        ArgumentChecker.ThrowIfNullFast(propertyDefinition);
        if (node.PropertyBag.InternalStorage.TryGetValue(propertyDefinition.PropertyId, out var value))
        {
            return value;
        }

        // Nothing is stored when the default text is null or empty, so later calls try the getter
        // again.
        var defaultValue = _getter(node, null)?.ToString();
        if (!string.IsNullOrEmpty(defaultValue))
        {
            LocalizedValue localizedValue = new LocalizedValue(node, _getter);
            // Add is used because TryGetValue just showed the key is absent.
            node.PropertyBag.InternalStorage.Add(propertyDefinition.PropertyId, localizedValue);
            return localizedValue;
        }

        return null;
    }

    public string GetString(PropertyDefinition propertyDefinition, string languageCode, object value)
    {
        if (value == null)
        {
            return null;
        }

        // The value is expected to be a LocalizedValue; any other type makes the cast throw.
        return ((LocalizedValue)value).GetLocalized(languageCode)?.ToString();
    }

    public object GetValue(Node node, PropertyDefinition propertyDefinition)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        ArgumentChecker.ThrowIfNullFast(propertyDefinition);
        if (node.PropertyBag.InternalStorage.TryGetValue(propertyDefinition.PropertyId, out var value))
        {
            return value;
        }

        // Unlike GetDefaultValue, this stores a LocalizedValue even when its default text is
        // empty.
        LocalizedValue localizedValue = new LocalizedValue(node, _getter);
        node.PropertyBag.InternalStorage.Add(propertyDefinition.PropertyId, localizedValue);
        return localizedValue;
    }
}
