namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Getter and setter of a project-wide property (such as ProjectCountry): whichever node it is
    /// read or written on, the value is kept in the storage of the runtime's root node, so it is
    /// saved with the project and undone like any other change.
    /// </summary>
    public class StoragePropertyHandler : IPropertyGetter, IPropertySetter
    {
        private readonly DefaultPropertyGetter _getter;
        private readonly DefaultPropertySetter _setter;

        public StoragePropertyHandler(DefaultPropertyGetter getter, DefaultPropertySetter setter)
        {
            _getter = getter;
            _setter = setter;
        }

        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {
            return _getter.GetValue(GetStorageNode(node), propertyDefinition);
        }

        public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
        {
            return _setter.SetValue(GetStorageNode(node), propertyDefinition, newValue);
        }

        public void Undo(RuntimeChangeProperty change, object valueToSet, bool undo, PropertyDefinition propertyDefinition)
        {
            _setter.Undo(change, valueToSet, undo, propertyDefinition);
        }

        private static Node GetStorageNode(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            return node.RuntimeContext?.Runtime?.Root ?? node;
        }
    }
}
