namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// What is selected: the node clicked (InputNode), the node shown in the selector, its parent
    /// and the interfaces between them.
    /// </summary>
    public class RuntimeChangeSelectionState
    {
        public Node InputNode { get; set; }

        public string InterfacesNames { get; set; }

        public PlaceholderType? Placeholder { get; set; }

        public Node SelectorNode { get; set; }

        public Node Parent { get; set; }

        public InterfaceInfo[] InterfacesInfo { get; set; }
    }
}
