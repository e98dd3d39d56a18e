namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Application;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Common.UI;
    using Ixdalin.ST.SystemsDesigner.Foundation;
    using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

    /// <summary>
    /// This class shows information specific for the AutoCad plugin, including how to get and apply vector graphics in AutoCad software.
    /// </summary>
    public class AutoCadInfoViewModel : ISideContentItem
    {
        #region Resources

        /// <summary>
        /// Keys below are looked up by name in the localization service, so each must match an
        /// existing resource key.
        /// </summary>
        private const string Homepage = "Homepage";

        private const string ApplicationTitle = "ApplicationTitle";

        private const string ImportMenuItem = "ImportMenuItem";

        private const string ProjectNavigation = "ProjectNavigation";

        private const string TreeViewTitle = "TreeViewTitle";

        private const string FileOpenError = "FileOpenError";
        #endregion Resources

        #region Constants

        /// <summary>
        /// Product whose aspect name is used as the fire detection line placeholder in the tab
        /// content.
        /// </summary>
        private const string ProductCtn = "FAH-425-T-R";

        private const string SsdPluginFolder = "Ixdalin SSD Plugin";

        private const string AutoCadPluginVersion = "1.0";

        private const string SSDVersion = "2.5";

        /// <summary>
        /// Opened through the shell, so it launches in the system default browser.
        /// </summary>
        private const string VideoTutorialLink = "https://videos.example/playlist?list=EXAMPLE_PLAYLIST";
        #endregion Constants

        #region Variables

        private readonly ILocalizationService _localizationService;

        private readonly IProductNameHander _productNameHandler;

        private readonly IModelHelper _modelHelper;

        private readonly ILogger _logger;

        private readonly IErrorRegistry _errorRegistry;
        #endregion Variables

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoCadInfoViewModel"/> class.
        /// </summary>
        ///<param name="localizationService">Localization service.</param>
        ///<param name="productNameHandler">The product name handler.</param>
        ///<param name="modelHelper">The model helper.</param>
        ///<param name="logger">The logger.</param>
        ///<param name="errorRegistry">Error registry for displaying errors to the user.</param>
        public AutoCadInfoViewModel(ILocalizationService localizationService, IProductNameHander productNameHandler, IModelHelper modelHelper, ILogger logger, IErrorRegistry errorRegistry)
        {
            // Commands are created before the services are assigned, which is fine because they
            // only use the services when executed.
            this.OpenBlockLibrary = new DelegateCommand(() => this.OpenBlockLibraryAction());
            this.OpenVideoTutorial = new DelegateCommand(() => OpenVideoTutorialsAction());
            this._localizationService = localizationService;
            this._productNameHandler = productNameHandler;
            this._modelHelper = modelHelper;
            this._logger = logger;
            this._errorRegistry = errorRegistry;
        }
        #endregion Constructors and Destructors

        #region Public Properties

        /// <summary>
        /// Gets the header of AutoCadInfoViewModel.
        /// </summary>
        public string Header => this._localizationService.GetValue(TextResources.Resources.TabHomepageAutoCadPluginHeader);

        /// <summary>
        /// Gets the Id which allows to uniquely identify different tab-items.
        /// </summary>
        public string Id => "AutoCadInfoTabItem";

        /// <summary>
        /// Gets a value indicating whether content item should be shown in the tab manager.
        /// </summary>
        public bool IsVisible => true;

        /// <summary>
        /// Gets a value indicating whether is tabItem is selected by default.
        /// </summary>
        public bool SelectedByDefault => false;

        /// <summary>
        /// Gets the content.
        /// </summary>
        public string Content
        {
            // Rebuilt on every read, so language changes and product data are picked up without
            // caching.
            get
            {
                var tabContentTemplate = this._localizationService.GetValue(TextResources.Resources.TabHomepageAutoCadPluginContent);
                var applicationTitle = this._localizationService.GetValue(ApplicationTitle);
                var pluginShortName = this._localizationService.GetValue(TextResources.Resources.PluginShortName);
                var autocadSoftware = this._localizationService.GetValue(TextResources.Resources.AutocadSoftware);
                var pluginFireProjectpallete = this._localizationService.GetValue(TextResources.Resources.PluginFireProjectPallete);
                var homepage = this._localizationService.GetValue(Homepage);
                var importMenuItem = this._localizationService.GetValue(ImportMenuItem);
                var projectNavigation = this._localizationService.GetValue(ProjectNavigation);
                var treeViewTitle = this._localizationService.GetValue(TreeViewTitle);
                var pluginConfigureOption = this._localizationService.GetValue(TextResources.Resources.PluginConfigureOption);
                // FirstOrDefault gives null when the catalog has no product with this CTN, and
                // that null is passed on to the name handler.
                var product = this._modelHelper.AllProducts.FirstOrDefault(s => s.Ctn == ProductCtn);
                var fireDetectionLine = this._productNameHandler.GetNameByAspects(product, "Category", "Technology", "Design", "DetectionType");
                var pluginApplyBtn = this._localizationService.GetValue(TextResources.Resources.PluginApplyButton);

#pragma warning disable SA1118
#pragma warning disable S3220

                // Argument order must match the numbered placeholders {0}..{12} in the localized
                // template: {0} is the application title, {1} the designer version and so on, down
                // to {12} the apply button. Reordering here or in the template swaps the texts.
                return string.Format(CultureInfo.InvariantCulture, tabContentTemplate, applicationTitle, SSDVersion, pluginShortName, AutoCadPluginVersion, autocadSoftware, pluginFireProjectpallete, homepage, importMenuItem, projectNavigation, treeViewTitle, pluginConfigureOption, fireDetectionLine, pluginApplyBtn);

#pragma warning restore S3220
#pragma warning restore SA1118
            }
        }

        /// <summary>
        /// Gets OpenBlockLibrary to open the library.
        /// </summary>
        public DelegateCommand OpenBlockLibrary { get; private set; }

        /// <summary>
        /// Gets OpenVideoTutorial to see the video tutorial.
        /// </summary>
        public DelegateCommand OpenVideoTutorial { get; private set; }
        #endregion Public Properties

        #region Private Methods

        private void OpenBlockLibraryAction()
        {
            // The library folder is expected directly under the user's Documents folder, e.g.
            // "C:\Users\x\Documents\Ixdalin SSD Plugin".
            var pathDocuments = Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), SsdPluginFolder));
            // A missing folder is reported to the user instead of letting Explorer open some
            // default location.
            if (!Directory.Exists(pathDocuments))
            {
                this._logger.Error($"Could not find library folder at '{pathDocuments}'");
                var errorMessage = this._localizationService.GetValue(FileOpenError);
                // The localized message is expected to have a {0} placeholder for the path.
                var errorMessageToUser = string.Format(CultureInfo.InvariantCulture, errorMessage, pathDocuments);
                this._errorRegistry.Register(this, errorMessageToUser, null, ErrorTypes.NotFound | ErrorTypes.OK);
                return;
            }

            // The path is passed as Explorer's argument, so the folder opens in a new Explorer
            // window.
            Process.Start(new ProcessStartInfo("explorer.exe", $"{pathDocuments}") { UseShellExecute = true });
        }

        private static void OpenVideoTutorialsAction()
        {
            Process.Start(new ProcessStartInfo(VideoTutorialLink) { UseShellExecute = true });
        }
        #endregion Private Methods
    }
}
