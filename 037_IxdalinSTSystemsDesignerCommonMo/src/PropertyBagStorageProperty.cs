namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// One saved property value: the serialized value as written by the property's persistency.
    /// </summary>
    public class PropertyBagStorageProperty
    {
        public string PropertyId { get; set; }

        public object Value { get; set; }
    }
}
