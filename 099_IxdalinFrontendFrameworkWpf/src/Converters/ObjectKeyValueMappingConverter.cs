namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    /// <summary>
    /// Converts a value by a defined key-value mapping, where key and value can be any object type.
    /// </summary>
    public class ObjectKeyValueMappingConverter : KeyValueMappingConverter<ObjectKeyValueMapping>
    {
    }
}
