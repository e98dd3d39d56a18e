namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// What the selector is doing: nothing, adding a new product or editing the selected node.
    /// </summary>
    public enum SelectorState
    {
        None,
        Add,
        Edit
    }
}
