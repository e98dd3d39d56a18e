/*
 * Exports a drawing model by writing it as an XPS package to the chosen file and then showing it
 * in a preview dialog. ExportInternal runs SaveDocument on a background task. SaveDocument creates
 * one visuals collator on the UI context and fills it through WriteAllPages, first with the
 * drawing item pages and then with the legend pages. Each page write is marshalled back to the UI
 * context and checks for cancellation. On success the file is reopened read-only for the preview;
 * otherwise the file is deleted.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Printing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents.Serialization;
using System.Windows.Xps.Packaging;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI
{
    /// <summary>
    /// Exporter DrawingModel To PDF with printable option
    /// </summary>
    public class DrawingToPdfPrintableExporter : BaseDrawingExporter
    {
        #region members
        private const double DefaultOffset = 16;
        private readonly Dictionary<string, string> _fileFilters = new Dictionary<string, string>();

        private readonly List<string> _supportedFormats = new List<string>();

        private readonly ILogger _logger;

        private readonly IPopupManager _popupManager;

        #endregion

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="outputUserInteractionService">The service which provides the file path</param>
        /// <param name="errorRegistry">Error registry</param>
        /// <param name="runtime">Runtime service</param>
        /// <param name="logger">Logger</param>
        /// <param name="popupManager">Popup manager service </param>
        /// <param name="languageService">Language service</param>
        /// <param name="localizationService">Localization service</param>
        /// <param name="progressReporterFactory">Progress Reporter Controller service</param>
        /// <param name="dispatcherWrapper">Dispatcher service wrapper</param>
        /// <param name="configuration">Configuration service</param>
        public DrawingToPdfPrintableExporter(IOutputUserInteractionService outputUserInteractionService, IErrorRegistry errorRegistry,
            IRuntime runtime, ILogger logger, IPopupManager popupManager, ILanguageService languageService, ILocalizationService localizationService, IProgressReporterFactory progressReporterFactory, IDispatcherWrapper dispatcherWrapper, IConfiguration configuration)
            : base(outputUserInteractionService, errorRegistry, runtime, progressReporterFactory, dispatcherWrapper, configuration)
        {
            ArgumentChecker.ThrowIfNullFast(languageService);
            ArgumentChecker.ThrowIfNullFast(localizationService);

            // The localized option text is the only supported format and the only key of the
            // filter dictionary, so GetFileFilter must receive exactly this string or the
            // dictionary lookup throws.
            var printablePdfOption = localizationService.GetValue(languageService.CurrentLanguage.Key, "PrintablePdfOption");
            this._fileFilters = new Dictionary<string, string> { { printablePdfOption, "PDF (*.pdf)|*.pdf" } };
            this._supportedFormats = new List<string> { printablePdfOption };
            this._popupManager = popupManager;
            this._logger = logger;
        }

        /// <inheritdoc />
        protected override List<string> SupportedFormats
        {
            get { return this._supportedFormats; }
        }

        /// <inheritdoc />
        protected override string GetFileFilter(string format)
        {
            ArgumentChecker.ThrowIfNullFast(format);
            return this._fileFilters[format];
        }

        /// <inheritdoc />
        protected override async Task<bool> ExportInternal(IDrawingModel model, string outputFile, string format)
        {
            // SaveDocument runs on a task-pool thread, and its UI-bound steps are marshalled
            // through DispatcherWrapper so the caller's context stays free while pages are
            // written.
            var saved = await Task.Factory.StartNew(() => SaveDocument(model, outputFile));
            if (saved)
            {
                // SaveDocument has already closed its writing handle, so the same path can be
                // opened again here for reading.
                var previewDocument = new XpsDocument(outputFile, FileAccess.Read);
                try
                {
                    var fixedDocumentSequence = previewDocument.GetFixedDocumentSequence();
                    DocumentPreviewPopup documentPreviewPopup = new DocumentPreviewPopup(fixedDocumentSequence)
                    {
                        MinWidth = 1280,
                        MinHeight = 768,
                    };

                    // The package stays open until the dialog closes, because the preview reads
                    // its pages from this document sequence.
                    await this._popupManager.ShowDialog(documentPreviewPopup);
                }
                finally
                {
                    previewDocument.Close();
                }
            }
            else
            {
                // A false result means the write was cancelled or incomplete, so the partial file
                // is removed instead of previewed.
                DeleteFile(outputFile);
            }

            return saved;
        }

        /// <summary>
        /// Save a document into Pdf format
        /// </summary>
        private bool SaveDocument(IDrawingModel model, string outputFile)
        {
            // The same 16-unit margin on both axes is passed to the item paginator and the legend
            // paginator.
            var margin = new Size(DefaultOffset, DefaultOffset);
            var document = new XpsDocument(outputFile, FileAccess.Write, CompressionOption.SuperFast);
            try
            {
                var xw = XpsDocument.CreateXpsDocumentWriter(document);

                SerializerWriterCollator collator = null;
                // The collator is created and its batch is started on the UI context; the captured
                // variable is then reused by every later page write and by EndBatchWrite.
                this.DispatcherWrapper.InvokeInUIContext(() =>
                {
                    collator = xw.CreateVisualsCollator();
                    collator.BeginBatchWrite();
                });

                // Item pages come first, and the legend paginator below is given this paginator's
                // page size so that legend pages have the same dimensions.
                var paginator = this.GetDrawingItemsPaginator(model, null, margin);
                var pageSizeWithMargin = paginator.PageWithOffsetSize;
                var pageHeight = (int)pageSizeWithMargin.Width;
                var pageWidth = (int)pageSizeWithMargin.Height;

                PrintTicket printTicketLandscape = new PrintTicket
                {
                    PageResolution = new PageResolution(pageHeight, pageWidth)
                };

                bool res = this.WriteAllPages(collator, paginator, printTicketLandscape);
                if (res)
                {
                    paginator = this.GetDrawingLegendPaginator(model, pageSizeWithMargin, margin, false);
                    // res is known to be true at this point, so after this line it is simply the
                    // result of writing the legend pages.
                    res &= this.WriteAllPages(collator, paginator, printTicketLandscape);
                }

                // The batch is ended only on success; on failure it is left open, and the caller
                // deletes the file after this method closes the document.
                if (res)
                {
                    this.DispatcherWrapper.InvokeInUIContext(() =>
                    {
                        collator.EndBatchWrite();
                    });
                }

                return res;
            }
            finally
            {
                // The document is closed on all paths, which releases the file before it is reopened
                // for preview or deleted.
                document.Close();
            }
        }

        /// <summary>
        /// Write all the pages of a paginator into a collator.
        /// </summary>
        private bool WriteAllPages(SerializerWriterCollator collator, DrawingExport.DrawingPaginator paginator, PrintTicket printTicket)
        {
            FrameworkElement page;

            // NextPage reports through its return value whether paging can continue and gives the
            // next page through the out parameter; the loop also stops on a null page.
            bool notEndOfDocumentReached = paginator.NextPage(out page);
            while (notEndOfDocumentReached && page != null)
            {
                // Cancellation is checked before dispatching and again inside the UI callback,
                // since a request can arrive while the call waits for the UI context; once
                // cancelled, the loop still advances the paginator but writes no more pages.
                if (!this.ProgressReporter.IsCancellationRequested)
                {
                    this.DispatcherWrapper.InvokeInUIContext(() =>
                    {
                        if (this.ProgressReporter.IsCancellationRequested)
                        {
                            return;
                        }

                        collator.Write(page, printTicket);
                    });
                }

                // The &= keeps the flag false once NextPage has returned false, so the value seen
                // by the return statement reflects the last NextPage result.
                notEndOfDocumentReached &= paginator.NextPage(out page);
            }

            // This returns true only when the loop stopped on a null page while NextPage still
            // returned true. If NextPage returned false or cancellation was requested, it returns false.
            return notEndOfDocumentReached && !this.ProgressReporter.IsCancellationRequested;
        }
    }
}
