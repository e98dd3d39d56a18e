namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Stores and loads like <see cref="DefaultPropertyPersistency"/>, but a copied node does not
    /// take the value over.
    /// </summary>
    public class NotCopyablePropertyPersistency : IPropertyPersistency
    {
        private readonly DefaultPropertyPersistency _persistency;

        public NotCopyablePropertyPersistency(DefaultPropertyPersistency persistency)
        {
            _persistency = persistency;
        }

        public string Serialize(Node node, PropertyDefinition definition) => _persistency.Serialize(node, definition);

        public object Deserialize(Node node, PropertyDefinition definition, string content) => _persistency.Deserialize(node, definition, content);

        public void CopyTo(Node source, Node target, PropertyDefinition definition)
        {
        }

        public bool Equal(Node node1, Node node2, PropertyDefinition definition) => _persistency.Equal(node1, node2, definition);
    }
}
