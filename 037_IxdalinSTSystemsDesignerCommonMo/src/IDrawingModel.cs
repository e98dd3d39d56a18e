using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Data model containing the content of the tree that is displayed in drawing view.
    /// </summary>
    public interface IDrawingModel
    {
        /// <summary>
        /// Name of the networking drawingview template.
        /// </summary>
        string DrawingViewTemplateNameNetworkingView { get; }
        
        /// <summary>
        /// Name of the drawing view template.
        /// </summary>
        string TemplateName { get; set; }

        /// <summary>
        /// Display name of the drawing view template.
        /// </summary>
        string TemplateDisplayName { get; }

        /// <summary>
        /// Name of the template attribute property.
        /// </summary>
        string TemplateAttributeName { get; set; }

        /// <summary>
        /// Header for the drawing view template.
        /// </summary>
        string Header { get; }

        /// <summary>
        /// Name of the project loaded in the application given as displayname field.
        /// </summary>
        string ProjectName { get; }

        /// <summary>
        /// Root node of the tree.
        /// </summary>
        Node Root { get; }

        /// <summary>
        /// No networking project: All IDU/ODU nodes in the tree
        /// Networking project: All server/client/predecessor/successor nodes in the tree.
        /// The nodes are sorted in the positioned rows and columns.
        /// </summary>
        IEnumerable<Node> NetworkingItems { get; }

        /// <summary>
        /// Legend for nodes drey (connected via networking-attribute) in the networking drawingview template.
        /// </summary>
        IDrawingLegend Legend { get; }

        /// <summary>
        /// Refresh npa/tabs and sort items.
        /// </summary>
        void Refresh();
    }
}
