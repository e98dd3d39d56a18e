using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Export settings and command for drawings: format, template, language and content.
    /// </summary>
    public interface IDrawingService
    {
        IEnumerable<string> ExportFormats { get; }
        /// <summary>
        /// Expected to be one of ExportFormats.
        /// </summary>
        string CurrentExportFormat { get; set; }

        IEnumerable<IDrawingTemplate> ExportTemplates { get; }
        /// <summary>
        /// Expected to be one of ExportTemplates.
        /// </summary>
        IDrawingTemplate CurrentExportTemplate { get; set; }

        IEnumerable<KeyValuePair<string, string>> SupportedLanguages { get; }
        KeyValuePair<string, string> SelectedLanguage { get; set; }

        IModelCommand ExportCommand { get; }

        /// <summary>
        /// The content that the export command writes out.
        /// </summary>
        IDrawingModel DrawingContent { get; }

        /// <summary>
        /// Gets value indicating whether this instance is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        bool IsActive { get; set; }
    }
}
