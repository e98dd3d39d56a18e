using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Xunit;
using IProgressReporter = Ixdalin.ST.SystemsDesigner.Foundation.IProgressReporter;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI.Tests
{
    /// <summary>
    /// Drawing export as the drawing service starts it (IDrawingViewExporter.Export with the chosen
    /// format): the exporter of that format runs under a progress popup. The exporters draw WPF
    /// pages, which do not run under Mono, so a test double of one exporter stands in.
    /// </summary>
    public sealed class DrawingExportTests
    {
        [Fact]
        public async Task TheExporterOfTheFormatRunsUnderAProgressPopupThatClosesAtTheEnd()
        {
            var png = new RecordingExporter("PNG", "Hotel - Drawing.png");
            var pdf = new RecordingExporter("PDF", "Hotel - Drawing.pdf");
            using (var container = Build(png, pdf))
            {
                var popups = container.Resolve<IPopupManager>().PopupsCollection;
                var closed = new TaskCompletionSource<PopupResults>();
                popups.CollectionChanged += (s, e) =>
                    e.NewItems?.OfType<ProgressPopup>().ToList().ForEach(p => p.Closed += (o, a) => closed.TrySetResult(a.Results));

                container.Resolve<IDrawingViewExporter>().Export("PNG", new DrawingModel());

                Assert.Equal(PopupResults.Ok, await closed.Task);
                Assert.Equal(new[] { "Hotel - Drawing.png" }, png.Exported);
                Assert.Empty(pdf.Exported);
                Assert.Empty(popups);
            }
        }

        [Fact]
        public void NothingIsExportedWhenNoFileIsChosen()
        {
            var png = new RecordingExporter("PNG", null);
            using (var container = Build(png))
            {
                container.Resolve<IDrawingViewExporter>().Export("PNG", new DrawingModel());

                Assert.Empty(png.Exported);
                Assert.Empty(container.Resolve<IPopupManager>().PopupsCollection);
            }
        }

        [Fact]
        public async Task AnExportThatCannotWriteItsFileNamesTheFile()
        {
            using (var container = Build())
            {
                var exporter = new UnwritableExporter(container.Resolve<IErrorRegistry>());

                Assert.False(await exporter.ExportAsync(new DrawingModel(), "PNG", "Hotel - Drawing.png"));
                Assert.Contains("Hotel - Drawing.png", container.Resolve<IErrorProvider>().ErrorsCollection.Single().Message);
            }
        }

        private static IContainer Build(params IDrawingExporter[] exporters)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            builder.RegisterType<PopupModelProvider>().As<IPopupModelProvider>().SingleInstance();
            builder.RegisterType<DrawingViewExporter>().As<IDrawingViewExporter>();
            foreach (var exporter in exporters)
            {
                builder.RegisterInstance(exporter).As<IDrawingExporter>();
            }

            return builder.Build();
        }

        /// <summary>
        /// Test double of a drawing exporter: the file chosen in its dialog, and the exports made.
        /// </summary>
        private sealed class RecordingExporter : IDrawingExporter
        {
            private readonly string _format;
            private readonly string _chosenFile;

            public RecordingExporter(string format, string chosenFile)
            {
                _format = format;
                _chosenFile = chosenFile;
            }

            public List<string> Exported { get; } = new List<string>();

            public IProgressReporter ProgressReporter { get; } = new ProgressReporterFactory().CreateProgressReporter("Exporting");

            public string GenerateOutputFileName(string projectName, string suffixName, string format) => _chosenFile;

            public async Task<bool> ExportAsync(IDrawingModel model, string format, string outputFileName)
            {
                await Task.Yield();
                ProgressReporter.Start(1);
                ProgressReporter.ItemsProcessed();
                Exported.Add(outputFileName);
                return true;
            }

            public bool SupportFormat(string format) => format == _format;
        }

        /// <summary>
        /// Drawing exporter whose file cannot be written (the disk is full).
        /// </summary>
        private sealed class UnwritableExporter : BaseDrawingExporter
        {
            public UnwritableExporter(IErrorRegistry errors)
                : base(null, errors, null, new ProgressReporterFactory(), null, null)
            {
            }

            protected override List<string> SupportedFormats { get; } = new List<string> { "PNG" };

            protected override string GetFileFilter(string format) => null;

            protected override Task<bool> ExportInternal(IDrawingModel model, string outputFile, string format) => throw new IOException("disk full");
        }

        private sealed class DrawingModel : IDrawingModel
        {
            public string DrawingViewTemplateNameNetworkingView => null;
            public string TemplateName { get; set; }
            public string TemplateDisplayName => "Drawing";
            public string TemplateAttributeName { get; set; }
            public string Header => "Hotel";
            public string ProjectName => "Hotel";
            public Node Root => null;
            public IEnumerable<Node> NetworkingItems => Enumerable.Empty<Node>();
            public IDrawingLegend Legend => null;
            public void Refresh()
            {
            }
        }
    }
}
