using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Output.UI.DrawingExport;
using Ixdalin.ST.SystemsDesigner.Common.Output.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Common.UI.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using IProgressReporter = Ixdalin.ST.SystemsDesigner.Foundation.IProgressReporter;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI
{
    /// <summary>
    /// Common part of the drawing exporters: the format check, the output file dialog, the
    /// progress of the export, and the paginators that lay the drawing's items and its legend out
    /// on pages (items drawn with the application's "DrawingItemTemplateSelector", sized by the
    /// root's drawing measurer). A failed export is registered as an error and its file removed.
    /// </summary>
    public abstract class BaseDrawingExporter : BaseExporter, IDrawingExporter
    {
        public const string ItemTemplateSelectorKey = "DrawingItemTemplateSelector";

        protected BaseDrawingExporter(IOutputUserInteractionService outputUserInteractionService, IErrorRegistry errorRegistry,
            IRuntime runtime, IProgressReporterFactory progressReporterFactory, IDispatcherWrapper dispatcherWrapper, IConfiguration configuration)
            : base(configuration, errorRegistry, outputUserInteractionService)
        {
            Runtime = runtime;
            DispatcherWrapper = dispatcherWrapper;
            ProgressReporter = progressReporterFactory.CreateProgressReporter(Resources.SystemDrawingExporting);
        }

        public IProgressReporter ProgressReporter { get; }

        protected IRuntime Runtime { get; }

        protected IDispatcherWrapper DispatcherWrapper { get; }

        protected abstract List<string> SupportedFormats { get; }

        public bool SupportFormat(string format)
        {
            return SupportedFormats.Contains(format);
        }

        public string GenerateOutputFileName(string projectName, string suffixName, string format)
        {
            return GetOutputFileName(projectName, suffixName, GetFileFilter(format));
        }

        public async Task<bool> ExportAsync(IDrawingModel model, string format, string outputFileName)
        {
            try
            {
                return await ExportInternal(model, outputFileName, format);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is PaginatorItemTooBigException)
            {
                ErrorsRegistry.Register(this, e is PaginatorItemTooBigException ? e.Message : string.Format(Resources.FailedToSaveFile, outputFileName), e, ErrorTypes.IO);
                DeleteFile(outputFileName);
                return false;
            }
        }

        protected abstract string GetFileFilter(string format);

        protected abstract Task<bool> ExportInternal(IDrawingModel model, string outputFile, string format);

        /// <summary>
        /// Pages of the drawing's items; a null page size means A3.
        /// </summary>
        protected DrawingPaginator GetDrawingItemsPaginator(IDrawingModel model, Size? pageSize, Size margin)
        {
            var items = new object[] { model.Root };
            var selector = GetItemTemplateSelector();
            var measurer = model.Root.PropertyBag.GetProperty(PropertyDefinitions.DrawingMeasurerProperty) as IModelTreeViewMeasurer;
            var paginator = pageSize.HasValue
                ? new DrawingPaginator(items, pageSize.Value, margin, selector, measurer, ProgressReporter, DispatcherWrapper, false)
                : new DrawingPaginator(items, margin, selector, measurer, ProgressReporter, DispatcherWrapper);
            paginator.Title = model.Header;
            return paginator;
        }

        /// <summary>
        /// Pages of the drawing's legend, with its three fixed entries (the network technologies).
        /// </summary>
        protected DrawingPaginator GetDrawingLegendPaginator(IDrawingModel model, Size pageSize, Size margin, bool isMaxPageLimit)
        {
            ProgressReporter.OperationDescription = Resources.LegendExporting;
            var legend = model.Legend;
            var items = legend?.Items?.Cast<object>().ToList() ?? new List<object>();
            return new DrawingPaginator(items, pageSize, margin, GetItemTemplateSelector(), null, ProgressReporter, DispatcherWrapper, isMaxPageLimit)
            {
                Title = Resources.LegendTitle,
                FixLegendItem1 = legend?.NetworkingLegendTechnologyEthFoc,
                FixLegendItem2 = legend?.NetworkingLegendTechnologyEthCopper,
                FixLegendItem3 = legend?.NetworkingLegendTechnologyCan,
            };
        }

        protected void DeleteFile(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                ErrorsRegistry.Register(this, string.Format(Resources.FailedToSaveFile, path), e, ErrorTypes.IO);
            }
        }

        private DataTemplateSelector GetItemTemplateSelector()
        {
            DataTemplateSelector selector = null;
            DispatcherWrapper.InvokeInUIContext(() =>
                selector = System.Windows.Application.Current?.TryFindResource(ItemTemplateSelectorKey) as DataTemplateSelector);
            return selector;
        }
    }
}
