namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using Ixdalin.ST.SystemsDesigner.Common.Application;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Common.UI;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// ViewModel for the QuickStart tab.
    /// </summary>
    /// <seealso cref="Ixdalin.ST.SystemsDesigner.Common.Application.ISideContentItem" />
    public class QuickStartViewModel : ISideContentItem
    {
        #region RessourceKeys

        /// <summary>
        /// The key to Translate the QuickStart Header.
        /// </summary>
        private const string QuickStartHeaderKey = "QuickStartHeader";

        /// <summary>
        /// The key to the Translate the QuickStart Content.
        /// </summary>
        private const string QuickStartContentKey = "QuickStartContent";

        /// <summary>
        /// The key to the column that devices need to be managed in.
        /// </summary>
        private const string ExcelTemplateDevicesColumnKey = "ExcelTemplateDevicesColumn";

        /// <summary>
        /// The key to the content of Menu.ApplicationTitle.
        /// </summary>
        private const string ApplicationTitleKey = "ApplicationTitle";

        /// <summary>
        /// The key to the content of Menu.HomepageMenuItem.
        /// </summary>
        private const string HomepageKey = "Homepage";

        /// <summary>
        /// The key to the content of Menu.ImportMenuItem.
        /// </summary>
        private const string ImportMenuItemKey = "ImportMenuItem";

        /// <summary>
        /// The key to the content of "FileOpenError".
        /// </summary>
        private const string FileOpenErrorKey = "FileOpenError";

        #endregion

        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The localization service.
        /// </summary>
        private readonly ILocalizationService _localizationService;

        /// <summary>
        /// The error registry.
        /// </summary>
        private readonly IErrorRegistry _errorRegistry;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickStartViewModel"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="errorRegistry">The error registry.</param>
        public QuickStartViewModel(ILogger logger, ILocalizationService localizationService, IErrorRegistry errorRegistry)
        {
            _logger = logger;
            _localizationService = localizationService;
            // The command is built before _errorRegistry is assigned; this is fine only because
            // the action runs later, when the command executes, not during construction.
            OpenExcelTemplate = new DelegateCommand(() => OpenExcelTemplateAction());
            _errorRegistry = errorRegistry;
        }

        /// <summary>
        /// Gets the display name of the tab item.
        /// </summary>
        public string Header => _localizationService.GetValue(QuickStartHeaderKey);

        /// <summary>
        /// Gets the ID of the tab item.
        /// </summary>
        public string Id => "QuickStartTabItem";

        /// <summary>
        /// Gets a value indicating whether the TabItem is visible or not.
        /// </summary>
        public bool IsVisible => true;

        /// <summary>
        /// Gets a value indicating whether this should TabItem has to be selected by default.
        /// </summary>
        public bool SelectedByDefault => false;

        /// <summary>
        /// Gets the content of the Quickstart Tab.
        /// </summary>
        public string Content => string.Format(
            _localizationService.GetValue(QuickStartContentKey),
            _localizationService.GetValue(ExcelTemplateDevicesColumnKey),
            _localizationService.GetValue(ApplicationTitleKey),
            _localizationService.GetValue(HomepageKey),
            _localizationService.GetValue(ImportMenuItemKey));

        /// <summary>
        /// Gets the open excel template command.
        /// </summary>
        public DelegateCommand OpenExcelTemplate { get; private set; }

        /// <summary>
        /// Opens the excel template..
        /// </summary>
        public void OpenExcelTemplateAction()
        {
            // excel path relative to the SystemsDesigner-app
            const string relativeTemplatePath = "../Resources/ImportTemplates/Template_QuickStart.xlsx";

            // The template path is resolved from the folder of the executing assembly, one level
            // up, so it does not depend on the current working directory.
            var excelPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), relativeTemplatePath));

            // A missing template is reported to the user and logged, and the method returns
            // without starting any process.
            if (!File.Exists(excelPath))
            {
                _logger.Error("Could not open the excel template at '" + excelPath + "'");
                // The localized FileOpenError text takes the full path as its first format
                // argument.
                var errorDescription = string.Format(_localizationService.GetValue(FileOpenErrorKey), excelPath);
                _errorRegistry.Register(this, errorDescription, null, ErrorTypes.Fatal | ErrorTypes.Display | ErrorTypes.Log, null, "OpenExcelTemplateAction");
                return;
            }

            // Ensure the file is read-only to prevent anyone changing the template
            var excelAttributes = File.GetAttributes(excelPath);
            // The read-only flag is added only when it is missing, and the other attributes are
            // kept, so the file on disk keeps its remaining flags.
            if (!excelAttributes.HasFlag(FileAttributes.ReadOnly))
            {
                File.SetAttributes(excelPath, excelAttributes | FileAttributes.ReadOnly);
            }

            // UseShellExecute is required on .NET 8 to open a document with its associated
            // application; without it Process.Start treats the path as an executable and fails.
            Process.Start(new ProcessStartInfo(excelPath) { UseShellExecute = true });
        }
    }
}
