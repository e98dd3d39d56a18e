using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Data model containing a legend for the tree.
    /// </summary>
    public interface IDrawingLegend
    {
        /// <summary>
        /// The nodes that shall appear in the legend.
        /// </summary>
        IEnumerable<Node> Items { get; }

        /// <summary>
        /// Name of the legend template.
        /// </summary>
        string TemplateName { get; set; }

        /// <summary>
        /// Template attribute name for the legend template.
        /// </summary>
        string LegendTemplateAttributeName { get; set; }

        /// <summary>
        /// Ethernet FOC networking description text.
        /// </summary>
        string NetworkingLegendTechnologyEthFoc { get; set; }

        /// <summary>
        /// Ethernet Copper networking description text.
        /// </summary>
        string NetworkingLegendTechnologyEthCopper { get; set; }

        /// <summary>
        /// CAN networking description text.
        /// </summary>
        string NetworkingLegendTechnologyCan { get; set; }
    }
}
