/*
 * BomConfigurator holds the side-panel state for exporting a bill of material: the chosen export
 * type, the list of document types with their export flags, how many documents would be exported,
 * and whether the document selector and export button are shown. It listens to the page view
 * model's PropertyChanged. When CurrentTemplate is reported, it takes the template's first export
 * type and reloads the document list from DefaultDocumentTypesToExport. Documents added to the
 * list are hooked so that toggling one asks the exporter for a new count, which in turn shows or
 * hides the export button. Language changes, from the language service or from SelectedLanguage,
 * rebuild the page view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using System.Windows.Input;
using Ixdalin.ST.SystemsDesigner.Common.PIM;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    /// <summary>
    /// Represents the bom configurator
    /// </summary>
    public class BomConfigurator : INotifyPropertyChanged, IDisposable
    {
        private readonly IBomService _service;
        private readonly IBomExporter _exporter;
        private readonly ILanguageService _languageService;
        private readonly BomDetailedViewModel _pageViewModel;
        private bool _disposed;
        private BomExportType _currentExportType;
        private ObservableCollection<BomDocumentToExport> _documentTypesToExport;
        /// <summary>
        /// Cached result of the exporter's count; recomputed whenever the list or a document's
        /// property changes.
        /// </summary>
        private int _documentsToExportCount;
        private bool _visibleDocumentTypeSelector;
        /// <summary>
        /// Starts visible so the button shows before any count has been computed.
        /// </summary>
        private bool _visibleExportButton = true;


        /// <summary>
        /// Initializes a new instance of the <see cref="BomConfigurator"/> class.
        /// </summary>
        /// <param name="service">The service. Cannot be <c>Null</c>. The caller has to make sure the value is valid.</param>
        /// <param name="exporter">The bom exporter</param>
        /// <param name="languageService">The language service</param>
        /// <param name="pageViewModel">The page view model <see cref="BomDetailedViewModel"/></param>
        public BomConfigurator(IBomService service, IBomExporter exporter, ILanguageService languageService, BomDetailedViewModel pageViewModel)
        {
            // Only languageService is checked here, because its SystemLanguage and
            // LanguageChangeEvent are used right below.
            ArgumentChecker.ThrowIfNullFast(languageService);

            _service = service;
            _exporter = exporter;            
            _languageService = languageService;
            _pageViewModel = pageViewModel;
            ExportBomCommand = new DelegateCommand(ExecuteExportBom);
            // Goes through the setter, so the service's language changes and the page rebuilds
            // only if its current key differs from the system language key.
            SelectedLanguage = languageService.SystemLanguage;
            languageService.LanguageChangeEvent += OnLanguageChanged;

            _documentTypesToExport = new ObservableCollection<BomDocumentToExport>();
            // Subscribed before any item is added, so every document later added by
            // InitializeDocumentsToExport gets its PropertyChanged hooked.
            _documentTypesToExport.CollectionChanged += DocumentTypesToExport_CollectionChanged;

            // Rebuild on the page view model also notifies CurrentTemplate, so a language change
            // ends up here as well and resets the document list to its defaults.
            _pageViewModel.PropertyChanged += OnCurrentTemplateChanged;

            // Only the export type is set at construction; the document list stays empty until the
            // first CurrentTemplate notification.
            UpdateCurrentExportType();
        }

        /// <summary>
        /// Occurs when a property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Gets the command which exports the BOM.
        /// </summary>
        /// <value>
        /// The command to export the bom.
        /// </value>
        public ICommand ExportBomCommand { get; }


        /// <summary>
        /// Gets the service.
        /// </summary>
        /// <value>
        /// The service. Cannot be <c>null</c>.
        /// </value>
        /// <remarks>The value is guaranteed to be valid.</remarks>
        public IBomService Service => _service;

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>
        /// The view model. Cannot be <c>null</c>.
        /// </value>
        /// <remarks>The value is guaranteed to be valid.</remarks>
        public BomDetailedViewModel ViewModel => _pageViewModel;

        /// <summary>
        /// Gets the supported languages.
        /// </summary>
        /// <value>
        /// All of the supported languages.
        /// </value>
        public IEnumerable<KeyValuePair<string, string>> SupportedLanguages => _languageService.SupportedLanguages;

        /// <summary>
        /// Gets or sets the language of the selected.
        /// </summary>
        /// <value>
        /// The language of the selected.
        /// </value>
        public KeyValuePair<string, string> SelectedLanguage
        {
            get => Service.SelectedLanguage;

            set
            {
                // Only keys are compared, so assigning a pair with the same key but another
                // display text changes nothing and does not rebuild.
                if (Service.SelectedLanguage.Key != value.Key)
                {
                    Service.SelectedLanguage = value;
                    _pageViewModel?.Rebuild();
                }
            }
        }

        public BomExportType CurrentExportType
        {
            get => _currentExportType;

            set
            {
                if (_currentExportType != value)
                {
                    _currentExportType = value;
                    OnPropertyChanged(nameof(CurrentExportType));
                }

                // Runs on every assignment, even an unchanged value, so visibility is re-evaluated
                // against the current template each time. When the selector is shown, the export
                // button keeps whatever visibility the document count gave it; otherwise the
                // button is forced visible.
                if (_pageViewModel.CurrentTemplate.SupportsDocumentExport && CurrentExportType != BomExportType.None)
                {
                    VisibleDocumentTypeSelector = true;
                }
                else
                {
                    VisibleDocumentTypeSelector = false;
                    VisibleExportButton = true;
                }
            }
        }

        public bool VisibleExportButton
        {
            get => _visibleExportButton;

            set
            {
                if (_visibleExportButton != value)
                {
                    _visibleExportButton = value;
                    OnPropertyChanged(nameof(VisibleExportButton));
                }
            }
        }

        public bool VisibleDocumentTypeSelector
        {
            get => _visibleDocumentTypeSelector;
            
            set
            {
                if (_visibleDocumentTypeSelector != value)
                {
                    _visibleDocumentTypeSelector = value;
                    OnPropertyChanged(nameof(VisibleDocumentTypeSelector));
                }
            }
        }

        public ObservableCollection<BomDocumentToExport> DocumentTypesToExport
        {
            get => _documentTypesToExport;

            set
            {
                // Reference comparison; on a swap the CollectionChanged hook moves from the old
                // collection to the new one before listeners and the count are updated.
                if (_documentTypesToExport != value)
                {
                    if (_documentTypesToExport != null)
                    {
                        _documentTypesToExport.CollectionChanged -= DocumentTypesToExport_CollectionChanged;
                    }

                    _documentTypesToExport = value;

                    if (_documentTypesToExport != null)
                    {
                        _documentTypesToExport.CollectionChanged += DocumentTypesToExport_CollectionChanged;
                    }

                    OnPropertyChanged(nameof(DocumentTypesToExport));
                    // The exporter recounts against the new collection, which may also change
                    // VisibleExportButton.
                    UpdateDocumentsToExportCount();
                }
            }
        }

        public int DocumentsToExportCount
        {
            get => _documentsToExportCount;

            set
            {
                if (_documentsToExportCount != value)
                {
                    _documentsToExportCount = value;
                    OnPropertyChanged(nameof(DocumentsToExportCount));
                }
            }
        }

        private void UpdateCurrentExportType()
        {
            BomExportType[] types = _pageViewModel.CurrentTemplate.ExportMetadata.Types;

            // A null or empty Types array leaves CurrentExportType as it was, and the setter is
            // not called, so selector visibility is not re-evaluated either.
            if ((types != null) && (types.Length > 0))
            {
                CurrentExportType = types.First();
            }
        }

        private void InitializeDocumentsToExport()
        {
            DocumentTypesToExport.CollectionChanged += DocumentTypesToExport_CollectionChanged;
            DocumentTypesToExport.Clear();

            foreach (var item in DefaultDocumentTypesToExport.ListOfDocumentTypes)
            {
                // New instances are created from each default entry, so toggling ToBeExported in
                // the UI does not alter the default list.
                DocumentTypesToExport.Add(new BomDocumentToExport(item.DocumentName, item.ToBeExported));
            }

            UpdateDocumentsToExportCount();
        }

        private void DocumentTypesToExport_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems and OldItems are null for a Reset such as Clear; OfType skips any item that
            // is not a BomDocumentToExport.
            if (e.NewItems != null)
            {
                foreach (BomDocumentToExport item in e.NewItems.OfType<BomDocumentToExport>())
                {
                    item.PropertyChanged += BomDocumentToExport_PropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (BomDocumentToExport item in e.OldItems.OfType<BomDocumentToExport>())
                {
                    item.PropertyChanged -= BomDocumentToExport_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Any property change on a document, not only ToBeExported, triggers a recount.
        /// </summary>
        private void BomDocumentToExport_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateDocumentsToExportCount();
        }

        private void UpdateDocumentsToExportCount()
        {
            // The exporter decides the count from the template's export metadata and the current
            // list; this class does not count the flags itself.
            DocumentsToExportCount = _exporter.GetDocsToExportCount(_pageViewModel.CurrentTemplate.ExportMetadata, DocumentTypesToExport);
            // For example, if the exporter returns 0 the button is hidden, and if it returns 2 it
            // is shown; a later CurrentExportType assignment can still force it visible when the
            // selector is hidden.
            VisibleExportButton = DocumentsToExportCount > 0;
        }

        private void OnCurrentTemplateChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other notifications, such as Service and Context raised by Rebuild, are ignored.
            if (e.PropertyName == nameof(BomDetailedViewModel.CurrentTemplate))
            {
                // The export type is updated before the list is reloaded, so the recount in
                // InitializeDocumentsToExport decides the final button visibility.
                UpdateCurrentExportType();
                InitializeDocumentsToExport();
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing after the first.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Removes the language hook so that later language changes no longer rebuild
                    // the page through this instance.
                    _languageService.LanguageChangeEvent -= OnLanguageChanged;

                    DocumentTypesToExport.CollectionChanged -= DocumentTypesToExport_CollectionChanged;

                    if (DocumentTypesToExport != null)
                    {
                        // Detaches each current document so its later property changes no longer
                        // trigger a recount.
                        foreach (var item in DocumentTypesToExport)
                        {
                            item.PropertyChanged -= BomDocumentToExport_PropertyChanged;
                        }
                    }
                }

                _disposed = true;
            }
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            // The null-conditional means a missing page view model makes this a no-op.
            _pageViewModel?.Rebuild();
        }

        private void ExecuteExportBom()
        {
            var currentTemplateExportMetadata = _pageViewModel.CurrentTemplate.ExportMetadata;
            // Only documents flagged ToBeExported are handed to the exporter, materialized into a
            // list at the moment of export.
            var documentTypesToExport = DocumentTypesToExport.Where(doc => doc.ToBeExported).ToList();

            // The converter's name map is passed through so the exporter can resolve document type
            // names to their longer form.
            Dictionary<string, string> documentTypesWithLongNames = DisplayLocalizedDocumentConverter.PimToInterfaceConvertedValues;
            // Uses the current template's metadata and the currently chosen export type; both can
            // change between clicks.
            _exporter.ExportBom(currentTemplateExportMetadata, CurrentExportType, documentTypesWithLongNames, documentTypesToExport);
        }
    }
}
