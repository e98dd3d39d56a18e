namespace Ixdalin.ST.SystemsDesigner.Common.Output.Imp
{
    using System.Collections.Generic;
    using DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>
    /// Represents a node in a template tree.
    /// </summary>
    internal class WordTemplateNode
    {
        /// <summary>
        /// Gets or sets list of template paragraphs that are repeateble in report.
        /// </summary>
        public List<Paragraph> Paragraphs { get; set; }

        /// <summary>
        /// Gets or sets the name of the node.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the "depth" of the node.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Gets child group nodes.
        /// </summary>
        public WordTemplateNode ChildGroup { get; set; }

        /// <summary>
        /// Gets item child nodes.
        /// </summary>
        public IEnumerable<WordTemplateNode> Items { get; set; }
    }
}
