/*
 * Copies, compares, serializes and deserializes a property for nodes. Copy and compare go through
 * the definition's getter and setter, so they see computed defaults, while Serialize reads only
 * explicitly stored values.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

/// <summary>
/// Represents default behavior for persisting node properties.
/// </summary>
public class DefaultPropertyPersistency : IPropertyPersistency
{
    private ISerializer _stringSerializer;

    public DefaultPropertyPersistency(ISerializer stringSerializer)
    {
        _stringSerializer = stringSerializer;
    }

    public void CopyTo(Node source, Node target, PropertyDefinition definition)
    {
        ArgumentChecker.ThrowIfNullFast(definition);
        // The source value comes from the getter, so a source that stores nothing passes its
        // computed default to the target.
        definition.Setter.SetValue(target, definition, definition.Getter.GetValue(source, definition));
    }

    public object Deserialize(Node node, PropertyDefinition definition, string content)
    {
        ArgumentChecker.ThrowIfNullFast(definition);
        return _stringSerializer.Deserialize(definition.Type, content);
    }

    public bool Equal(Node node1, Node node2, PropertyDefinition definition)
    {
        ArgumentChecker.ThrowIfNullFast(definition);
        var value1 = definition.Getter.GetValue(node1, definition);
        var value2 = definition.Getter.GetValue(node2, definition);
        // object.Equals treats two nulls as equal; otherwise the first value's Equals decides.
        return Equals(value1, value2);
    }

    public string Serialize(Node node, PropertyDefinition definition)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        ArgumentChecker.ThrowIfNullFast(definition);
        // Returns null when the node stores no value, so defaults are not written out.
        return node.PropertyBag.InternalStorage.TryGetValue(definition.PropertyId, out var value)
                   ? _stringSerializer.Serialize(definition.Type, value, false)
                   : null;
    }
}
