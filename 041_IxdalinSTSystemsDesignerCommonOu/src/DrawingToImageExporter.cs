using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Output.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI
{
    /// <summary>
    /// Exports the drawing as PNG or JPEG images, one file per page: the first page under the
    /// chosen name, the next ones with a " part N" suffix, then the legend pages.
    /// </summary>
    public class DrawingToImageExporter : BaseDrawingExporter
    {
        private const double Dpi = 96;
        private const double DefaultOffset = 16;

        private readonly Dictionary<string, string> _fileFilters = new Dictionary<string, string>
        {
            { "PNG", "PNG (*.png)|*.png" },
            { "JPEG", "JPEG (*.jpg)|*.jpg" },
        };

        public DrawingToImageExporter(IOutputUserInteractionService outputUserInteractionService, IErrorRegistry errorRegistry, IRuntime runtime,
            IProgressReporterFactory progressReporterFactory, IDispatcherWrapper dispatcherWrapper, IConfiguration configuration)
            : base(outputUserInteractionService, errorRegistry, runtime, progressReporterFactory, dispatcherWrapper, configuration)
        {
        }

        protected override List<string> SupportedFormats => new List<string>(_fileFilters.Keys);

        protected override string GetFileFilter(string format)
        {
            return _fileFilters[format];
        }

        protected override Task<bool> ExportInternal(IDrawingModel model, string outputFile, string format)
        {
            return Task.Factory.StartNew(() =>
            {
                var margin = new Size(DefaultOffset, DefaultOffset);
                var paginator = GetDrawingItemsPaginator(model, null, margin);
                var pageNumber = 0;
                var completed = WritePages(paginator, outputFile, format, ref pageNumber);
                if (completed)
                {
                    completed = WritePages(GetDrawingLegendPaginator(model, paginator.PageWithOffsetSize, margin, true), outputFile, format, ref pageNumber);
                }

                return completed;
            });
        }

        private bool WritePages(DrawingExport.DrawingPaginator paginator, string outputFile, string format, ref int pageNumber)
        {
            var hasMore = paginator.NextPage(out var page);
            while (hasMore && page != null)
            {
                if (ProgressReporter.IsCancellationRequested)
                {
                    return false;
                }

                var fileName = pageNumber == 0 ? outputFile : GetPartFileName(outputFile, pageNumber);
                var pageToSave = page;
                DispatcherWrapper.InvokeInUIContext(() => SaveImage(pageToSave, fileName, format));
                pageNumber++;
                hasMore = paginator.NextPage(out page);
            }

            return hasMore;
        }

        private static string GetPartFileName(string outputFile, int pageNumber)
        {
            return Path.Combine(Path.GetDirectoryName(outputFile),
                $"{Path.GetFileNameWithoutExtension(outputFile)} {Resources.FilePartSuffix} {pageNumber + 1}{Path.GetExtension(outputFile)}");
        }

        private static void SaveImage(FrameworkElement page, string fileName, string format)
        {
            page.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            page.Arrange(new Rect(page.DesiredSize));
            page.UpdateLayout();
            var bitmap = new RenderTargetBitmap((int)page.ActualWidth, (int)page.ActualHeight, Dpi, Dpi, PixelFormats.Pbgra32);
            var background = new DrawingVisual();
            using (var context = background.RenderOpen())
            {
                context.DrawRectangle(Brushes.White, null, new Rect(0, 0, page.ActualWidth, page.ActualHeight));
            }

            bitmap.Render(background);
            bitmap.Render(page);
            BitmapEncoder encoder = format == "JPEG" ? new JpegBitmapEncoder() : (BitmapEncoder)new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = File.Create(fileName))
            {
                encoder.Save(stream);
            }
        }
    }
}
