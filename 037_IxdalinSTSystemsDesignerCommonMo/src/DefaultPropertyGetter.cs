/*
 * Reads a property from the node's own storage and asks the definition's default value provider
 * only when nothing is stored, so defaults are computed on each read and not saved.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

public class DefaultPropertyGetter : IPropertyGetter
{
    public object GetValue(Node node, PropertyDefinition propertyDefinition)
    {
        if (node == null)
        {
            throw new ArgumentNullException(nameof(node));
        }

        if (propertyDefinition == null)
        {
            throw new ArgumentNullException(nameof(propertyDefinition));
        }

        return node.PropertyBag.InternalStorage.TryGetValue(propertyDefinition.PropertyId, out var value)
                   ? value
                   : propertyDefinition.DefaultValueProvider.GetDefaultValue(node, propertyDefinition);
    }
}
