namespace Ixdalin.ST.SystemsDesigner.Common.Output.Imp
{
    using System.Collections.Generic;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Represents a node in a template tree.
    /// </summary>
    internal class OutputTemplateNode
    {
        /// <summary>
        /// Gets or sets the name of the node.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the "depth" of the node.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Gets or sets the definition of the group node.
        /// </summary>
        /// <remarks>
        /// Group node indicates that the cells of child nodes are merged.
        /// Otherwise group node indicates that a single cell is underneath it.
        /// </remarks>
        public string MergedCellsTemplate { get; set; }

        /// <summary>
        /// Gets or sets the definitions of the neighboring cells placed around the item cell.
        /// </summary>
        /// <remarks>
        /// If the cell is empty then it may be restored with the value <see cref="EmptyNodeTemplate"/>.
        /// If the cell already has contents then the cell may be unchanged
        /// or another cell may be added to the left or the right.
        /// </remarks>
        public IList<EmptyNodeTemplate> SurroundedCellsTemplates { get; set; }

        /// <summary>
        /// Gets child group nodes.
        /// </summary>
        public OutputTemplateNode ChildGroup { get; set; }

        /// <summary>
        /// Gets item child nodes.
        /// </summary>
        public IEnumerable<OutputTemplateNode> Items { get; set; }

        /// <summary>
        /// Gets or sets the vertical distance to the group node in the parent group.
        /// </summary>
        /// <remarks>
        /// Positive values mean bottom direction. Negative values mean top direction.
        /// </remarks>
        public int VerticalOffsetToParentGroup { get; set; }

        /// <summary>
        /// Gets a concrete position of the item/group within a worksheet. Can be set as value, not as reference.
        /// </summary>
        public string CellPosition { get; set; }

        /// <summary>
        /// Carries no documentation. Its meaning is not set by any code in this class.
        /// </summary>
        public uint StyleIndex { get; set; }
    }
}
