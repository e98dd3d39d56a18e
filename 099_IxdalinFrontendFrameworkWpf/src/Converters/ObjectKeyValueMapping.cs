namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    /// <summary>
    /// Defines a mapping for any object type to any other object type.
    /// </summary>
    public class ObjectKeyValueMapping : KeyValueMapping<object, object>
    {

    }
}
