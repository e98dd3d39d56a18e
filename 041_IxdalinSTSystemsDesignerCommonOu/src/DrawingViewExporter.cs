using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI
{
    /// <summary>
    /// Exports the drawing view in the chosen format: the exporter of that format asks for the
    /// output file, a progress popup follows the export and closes when it ends.
    /// </summary>
    public class DrawingViewExporter : IDrawingViewExporter
    {
        private readonly IEnumerable<IDrawingExporter> _exporters;
        private readonly IPopupManager _popupManager;
        private readonly ILogger _logger;

        public DrawingViewExporter(IEnumerable<IDrawingExporter> exporters, IPopupManager popupManager, ILogger logger)
        {
            _exporters = exporters;
            _popupManager = popupManager;
            _logger = logger;
        }

        public async void Export(string format, IDrawingModel content)
        {
            var exporter = _exporters.FirstOrDefault(e => e.SupportFormat(format));
            if (exporter == null)
            {
                return;
            }

            var outputFile = exporter.GenerateOutputFileName(content.ProjectName, content.TemplateDisplayName, format);
            if (outputFile == null)
            {
                return;
            }

            _logger.UserAction($"Export drawing as {format}");
            _ = _popupManager.ShowDialog(new ProgressPopup(exporter.ProgressReporter));
            var exported = await exporter.ExportAsync(content, format, outputFile);
            exporter.ProgressReporter.Complete(exported);
        }
    }
}
