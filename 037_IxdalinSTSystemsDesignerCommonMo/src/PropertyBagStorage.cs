namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The saved property values of a node.
    /// </summary>
    public class PropertyBagStorage
    {
        public PropertyBagStorageProperty[] Properties { get; set; } = new PropertyBagStorageProperty[0];
    }
}
