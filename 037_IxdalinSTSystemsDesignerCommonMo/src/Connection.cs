namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// The nodes connected to a node through one of its product's interfaces.
    /// </summary>
    public class Connection
    {
        public Connection(InterfaceInfo interfaceInfo)
        {
            InterfaceInfo = interfaceInfo;
        }

        public InterfaceInfo InterfaceInfo { get; }

        public ObservableCollection<Node> Nodes { get; } = new ObservableCollection<Node>();

        public override string ToString()
        {
            return InterfaceInfo + ": " + Nodes.Count;
        }
    }
}
