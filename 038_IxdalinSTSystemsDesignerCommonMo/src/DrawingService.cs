/*
 * Keeps the user's drawing export choices (format, template and language) and feeds them into a
 * drawing model, refreshing that model only while the service is active. The format, template and
 * language setters log a user action only when active. The template setter also copies the
 * template name into the model. Runtime commits, language changes and activation all refresh the
 * model through the same active check. The export command passes the current format and the model
 * to the exporter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class DrawingService : LanguageDependentService, IDrawingService, IRuntimeCommitObserver, INotifyPropertyChanged
    {
        private const string LogFormatDrawing = "Drawing - {0} set to {1}";

        [NotNull] private readonly IDrawingViewExporter _exporter;

        [NotNull] private readonly ILogger _logger;

        [NotNull] private readonly ModelCommand _exportCommand;

        [NotNull] private readonly string _exportButtonText;

        private bool _isActive;
        private IDrawingTemplate _currentExportTemplate;
        private string _currentExportFormat;

        private string _buttonTitle;

        public DrawingService([NotNull] IDrawingModel drawingContent, [NotNull] IDrawingViewExporter exporter,
                              [NotNull] ILanguageService languageService, [NotNull] ILocalizationService localizationService,
                              [NotNull] ILogger logger,
                              IEnumerable<Lazy<IDrawingTemplate, OrderedMetadata>> drawingTemplates)
            : base(languageService)
        {
            _exporter = exporter;
            _logger = logger;

            ArgumentChecker.ThrowIfNullFast(languageService);
            ArgumentChecker.ThrowIfNullFast(localizationService);

            // Looked up once, in the language current at construction; language changes later only
            // refresh the model and do not touch this text.
            _exportButtonText = localizationService.GetValue(languageService.CurrentLanguage.Key, "Export");
            DrawingContent = drawingContent;
            ExportFormats = new List<string> { Resources.PrintablePdfOption, "PNG", "JPEG" };
            // Runs while _isActive is still false, so nothing is logged. Because the first entry
            // is the printable PDF option, ButtonTitle starts as the print preview text.
            CurrentExportFormat = ExportFormats.First();
            // Templates are sorted by ascending metadata Order, and First throws if no template
            // was supplied. The assignment below writes the template name into DrawingContent but
            // does not refresh it, because the service is not yet active.
            ExportTemplates = drawingTemplates.OrderBy(l => l.Metadata.Order).Select(l => l.Value).ToList();
            CurrentExportTemplate = ExportTemplates.First();
            // The predicate returns true, so the command can always execute.
            _exportCommand = new ModelCommand(ExportDrawing, () => true);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerable<string> ExportFormats { get; }

        public string ButtonTitle
        {
            get { return _buttonTitle; }
            set
            {
                _buttonTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ButtonTitle)));
            }
        }

        public string CurrentExportFormat
        {
            get { return _currentExportFormat; }
            set
            {
                ArgumentChecker.ThrowIfNullFast(value);
                if (IsActive)
                {
                    // Lazy defers building the message until the logger asks for its value.
                    var logText = new Lazy<string>(() => string.Format(LogFormatDrawing, "Format", value));
                    _logger.UserAction(logText);
                }

                _currentExportFormat = value;
                // For example, choosing "PNG" shows the localized export text, while choosing the
                // PDF option shows the print preview text.
                ButtonTitle = _currentExportFormat == Resources.PrintablePdfOption
                    ? Resources.PrintPreview
                    : _exportButtonText;
            }
        }

        public IEnumerable<IDrawingTemplate> ExportTemplates { get; }

        public IDrawingTemplate CurrentExportTemplate
        {
            get { return _currentExportTemplate; }
            set
            {
                ArgumentChecker.ThrowIfNullFast(value);
                if (IsActive)
                {
                    var logText = new Lazy<string>(() => string.Format(LogFormatDrawing, "Template", value.Name));
                    _logger.UserAction(logText);
                }

                _currentExportTemplate = value;
                // The name is stored even while inactive, so the refresh that runs on activation
                // uses it.
                DrawingContent.TemplateName = _currentExportTemplate.Name;
                if (IsActive)
                {
                    Rebuild();
                }
            }
        }

        public IEnumerable<KeyValuePair<string, string>> SupportedLanguages => _languageService.SupportedLanguages;

        public KeyValuePair<string, string> SelectedLanguage
        {
            get { return _languageService.CurrentLanguage; }
            set
            {
                // Only the keys are compared, so a pair with the same key but a different display
                // value is ignored.
                if (_languageService.CurrentLanguage.Key != value.Key)
                {
                    if (IsActive)
                    {
                        var logText = new Lazy<string>(() => string.Format(LogFormatDrawing, "Language", value.Value));
                        _logger.UserAction(logText);
                    }

                    _languageService.CurrentLanguage = value;
                }
            }
        }

        public IModelCommand ExportCommand => _exportCommand;

        public IDrawingModel DrawingContent { get; }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // Only the switch from false to true refreshes the model; switching back to false
                // just stops later refreshes.
                if (_isActive != value)
                {
                    _isActive = value;
                    if (_isActive)
                    {
                        Rebuild();
                    }
                }
            }
        }

        public void RuntimeChanged(IRuntimeTransaction transaction)
        {
            if (IsActive)
            {
                Rebuild();
            }
        }

        protected override void OnLanguageChanged(object sender, EventArgs e)
        {
            if (IsActive)
            {
                Rebuild();
            }
        }

        private void Rebuild()
        {
            // The null-conditional call skips the refresh if DrawingContent is null.
            DrawingContent?.Refresh();
        }

        private void ExportDrawing()
        {
            _logger.UserAction("Drawing - Export");
            // The current format string, such as the PDF option, "PNG" or "JPEG", is passed
            // through unchanged for the exporter to interpret.
            _exporter.Export(CurrentExportFormat, DrawingContent);
        }
    }
}
