/*
 * Returns the same fixed value for every node and property, ignoring both arguments.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

internal class DefaultValueProvider : IDefaultValueProvider
{
    private readonly object _defaultValue;

    public DefaultValueProvider(object defaultValue)
    {
        _defaultValue = defaultValue;
    }

    public object GetDefaultValue(Node node, PropertyDefinition propertyDefinition)
    {
        return _defaultValue;
    }
}
