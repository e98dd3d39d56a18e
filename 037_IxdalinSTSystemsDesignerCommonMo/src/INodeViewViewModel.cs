namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// View model of a node in the tree and drawing views; IsExpanded is kept in the node's
    /// "IsExpanded" property.
    /// </summary>
    public interface INodeViewViewModel
    {
        bool IsExpanded { get; set; }
    }
}
