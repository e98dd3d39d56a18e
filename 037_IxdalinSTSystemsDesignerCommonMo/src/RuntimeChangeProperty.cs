namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A property value of a node changed from OldValue to NewValue. Initialization marks the
    /// first value set when the node was created or loaded (it is not undone).
    /// </summary>
    public class RuntimeChangeProperty : RuntimeChange
    {
        public RuntimeChangeProperty(Node node, string propertyId)
            : this(node, propertyId, null, null, false)
        {
        }

        public RuntimeChangeProperty(Node node, string propertyId, object oldValue, object newValue)
            : this(node, propertyId, oldValue, newValue, false)
        {
        }

        public RuntimeChangeProperty(Node node, string propertyId, object oldValue, object newValue, bool initialization)
            : base(node)
        {
            PropertyId = propertyId;
            OldValue = oldValue;
            NewValue = newValue;
            Initialization = initialization;
        }

        public string PropertyId { get; }

        public object OldValue { get; }

        public object NewValue { get; }

        public bool Initialization { get; }
    }
}
