/*
 * Builds a ribbon tab with an options panel and a help panel and three large buttons (configure,
 * project view toggle, about), and loads the project palette. AddToolBar is called once to create
 * these items; the ids generated for this instance are reused later to find the same tab, panels
 * and buttons. The constructor subscribes to palette visibility, closed-documents and theme
 * events, so those handlers are live from construction onward. Pressing the project view button
 * toggles the palette and, when it opens, reloads the active document's devices into the project
 * view model.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Autodesk.Windows;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Help;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Business;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Components
{
    using Resources = Ixdalin.ST.SystemsDesigner.AutoCadPlugin.TextResources.Resources;
    using ImageResources = Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Resources.Resources;

    public class ToolbarComponent : IToolbarService
    {
        /// <summary>
        /// All three commands are built with a can-execute of f =&gt; true, so the ribbon never
        /// shows these buttons as disabled.
        /// </summary>
        private readonly DelegateCommand<object> _configurationButtonCommand;
        private readonly DelegateCommand<object> _aboutButtonCommand;
        private readonly DelegateCommand<object> _showPaletteButtonCommand;
        private readonly IDialogService _dialogService;
        private readonly ILogService _logService;
        private readonly IProjectView _projectView;
        private readonly IProjectViewModel _projectViewModel;

        /// <summary>
        /// Random ids are created once per instance and act only as lookup keys. AddToolBar
        /// registers the items under these ids, and the later ribbon service calls find the items
        /// by the same ids, so the ids must not change while the instance lives.
        /// </summary>
        private readonly Guid _ribbonTabId = Guid.NewGuid();
        private readonly Guid _optionsPanelId = Guid.NewGuid();
        private readonly Guid _aboutPanelId = Guid.NewGuid();

        private readonly Guid _configureButtonId = Guid.NewGuid();
        private readonly Guid _viewProjectButtonId = Guid.NewGuid();
        private readonly Guid _aboutButtonId = Guid.NewGuid();

        private readonly IRibbonService _ribonService;
        private readonly IPaletteService _paletteService;
        private readonly IConfigureLibraryViewModel _configureLibraryViewModel;
        private readonly IThemeService _themeService;
        private readonly IAutoCadService _autoCadService;
        /// <summary>
        /// Unlike the random ids above, the palette id is a fixed literal, so every instance loads
        /// the palette under the same id.
        /// </summary>
        private readonly Guid _paletteId = new Guid("32F4BF30-59EA-4B5A-8919-FC3B30FE8E07");
        private readonly IBlockService _blockService;

        public ToolbarComponent(ILogService logService, IDialogService dialogService, IBlockService blockService,
            IRibbonService ribbonService,
            IPaletteService paletteService, IProjectView projectView, IThemeService themeService,
            IConfigureLibraryViewModel configureLibraryViewModel, IProjectViewModel projectViewModel,
            IAutoCadService autoCadService)
        {
            _configurationButtonCommand = new DelegateCommand<object>(ConfigurationButtonPressed, f => true);
            _aboutButtonCommand = new DelegateCommand<object>(AboutButtonPressed, f => true);
            _showPaletteButtonCommand = new DelegateCommand<object>(ShowPaletteButtonPressed, f => true);

            _logService = logService;
            _dialogService = dialogService;
            _ribonService = ribbonService;
            _paletteService = paletteService;
            _projectView = projectView;
            _configureLibraryViewModel = configureLibraryViewModel;
            _themeService = themeService;
            _projectViewModel = projectViewModel;
            _autoCadService = autoCadService;
            _blockService = blockService;

            // From here on, these handlers can fire whenever the palette, block or theme service
            // raises its event, including before AddToolBar has run.
            _paletteService.VisibilityChanged += HandlePaletteVisibility;
            _blockService.ClosedAllDocuments += HandleClosedAllDocuments;
            _themeService.ThemeChanged += ThemeChanged;
        }

        private void HandleClosedAllDocuments(object sender, EventArgs e)
        {
            // Closes the project palette as soon as the block service reports that all documents
            // are closed.
            _paletteService.ClosePalette();
        }

        private void HandlePaletteVisibility(object sender, PaletteEventArgs e)
        {
            // Copies the palette's visibility onto the project view toggle button, found by the
            // tab id and button id used in AddToolBar, so the button shows as pressed exactly
            // while the palette is visible.
            _ribonService.ChangeToggleButtonState(_ribbonTabId.ToString(), _viewProjectButtonId.ToString(),
                e.Visible);
        }

        public void ConfigurationButtonPressed(object data)
        {
            _logService.LogAction();
            // The configuration dialog opens only when GetCurrentCommands returns null, empty or
            // whitespace, which means no command is running. If a command is running, the user
            // gets an alert asking them to cancel it.
            if (string.IsNullOrWhiteSpace(_autoCadService.GetCurrentCommands()))
            {
                // The view model is initialized before the modal window opens.
                _configureLibraryViewModel.Initialize();
                _dialogService.ShowModalWindow<IConfigureLibraryView>();
            }
            else
            {
                _dialogService.ShowAlert(Resources.CancelCurrentCommand);
            }
        }

        public void AboutButtonPressed(object data)
        {
            _logService.LogAction();
            _dialogService.ShowModalWindow<IAboutView>();
        }

        public void ShowPaletteButtonPressed(object data)
        {
            try
            {
                // The finally block resets the cursor to Arrow and logs Finish even if the toggle
                // or the device reload throws. The exception still reaches the caller.
                Mouse.OverrideCursor = Cursors.Wait;
                _logService.LogAction(LogService.Start);
                _paletteService.TogglePalette();
                // IsVisible is read after the toggle, so devices are reloaded only when this press
                // opened the palette, not when it closed it.
                if (_paletteService.IsVisible)
                {
                    // Replaces the Devices collection of the workspace entry keyed by the active
                    // document reference with a new collection built from the blocks currently in
                    // the drawing.
                    _projectViewModel
                            .FireSystemWorkspace[_autoCadService.ActiveDocumentReference]
                            .Devices =
                        new ObservableCollection<DeviceModel>(_blockService.GetExistingDevices());
                    // Runs after Devices has been replaced, so the summary reflects the freshly
                    // loaded list.
                    _projectViewModel.SyncSummary();
                }
            }
            finally
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                _logService.LogAction(LogService.Finish);
            }
        }

        /// <summary>
        /// Steps run in order: tab, panel sources, panels, buttons, then the palette. Any exception
        /// is logged and swallowed, so the steps after the failing one are skipped and a partly
        /// built ribbon remains.
        /// </summary>
        public void AddToolBar()
        {
            try
            {
                _logService.LogAction();
                var ribbonTab = _ribonService.AddTab(_ribbonTabId.ToString(), Resources.ApplicationTitle);
                var optionsRibbonPanelSource =
                    _ribonService.AddPanelSource(_optionsPanelId.ToString(), Resources.OptionsTitle);
                var aboutRibbonPanelSource =
                    _ribonService.AddPanelSource(_aboutPanelId.ToString(), Resources.HelpTitle);

                _ribonService.AddPanel(
                    _optionsPanelId.ToString(),
                    ribbonTab,
                    optionsRibbonPanelSource,
                    ImageResources.MainMenuOptions.ToBitmapImage()
                );
                _ribonService.AddPanel(
                    _aboutPanelId.ToString(),
                    ribbonTab,
                    aboutRibbonPanelSource,
                    ImageResources.MainMenuHelp.ToBitmapImage()
                );

                // The theme is read once here to pick the initial icons. Later theme changes go
                // through ThemeChanged and UpdateRibbonIcons.
                var isDarkMode = _themeService.IsDarkMode();
                _ribonService.AddButton(new RibbonButton
                {
                    Id = _configureButtonId.ToString(),
                    Text = Resources.ConfigureTitle,
                    ShowText = true,
                    ShowImage = true,
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    LargeImage = isDarkMode
                        ? ImageResources.Configure_dark_24.ToBitmapImage()
                        : ImageResources.Configure_light_24.ToBitmapImage(),
                    CommandHandler = _configurationButtonCommand
                }, optionsRibbonPanelSource);

                // This is a toggle button, and HandlePaletteVisibility keeps its checked state in
                // step with the palette.
                _ribonService.AddButton(new RibbonToggleButton
                {
                    Id = _viewProjectButtonId.ToString(),
                    Text = Resources.ProjectViewTitle,
                    ShowText = true,
                    ShowImage = true,
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    LargeImage = isDarkMode
                        ? ImageResources.FireProject_dark_24.ToBitmapImage()
                        : ImageResources.FireProject_light_24.ToBitmapImage(),
                    CommandHandler = _showPaletteButtonCommand
                }, optionsRibbonPanelSource);

                _ribonService.AddButton(new RibbonButton
                {
                    Id = _aboutButtonId.ToString(),
                    Text = Resources.AboutTitle,
                    ShowText = true,
                    ShowImage = true,
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    LargeImage = isDarkMode
                        ? ImageResources.About_dark_24.ToBitmapImage()
                        : ImageResources.About_light_24.ToBitmapImage(),
                    CommandHandler = _aboutButtonCommand
                }, aboutRibbonPanelSource);

                // If _projectView is not a UserControl, the as cast passes null to LoadPalette.
                _paletteService.LoadPalette(_paletteId, _projectView as UserControl, Resources.ProjectViewTitle,
                    ImageResources.Favicon);
            }
            catch (Exception ex)
            {
                _logService.Error(ex, "Error on AddToolBar");
            }
        }

        /// <summary>
        /// Finds each button by its display text together with the tab id and panel id, not by the
        /// button id, then swaps in the dark or light 24 pixel image.
        /// </summary>
        private void UpdateRibbonIcons(bool isDarkMode)
        {
            _ribonService.UpdateImageButton(Resources.ConfigureTitle, _ribbonTabId.ToString(), _optionsPanelId.ToString(),
                isDarkMode
                    ? ImageResources.Configure_dark_24.ToBitmapImage()
                    : ImageResources.Configure_light_24.ToBitmapImage());
            _ribonService.UpdateImageButton(Resources.ProjectViewTitle, _ribbonTabId.ToString(), _optionsPanelId.ToString(),
                isDarkMode
                    ? ImageResources.FireProject_dark_24.ToBitmapImage()
                    : ImageResources.FireProject_light_24.ToBitmapImage());
            _ribonService.UpdateImageButton(Resources.AboutTitle, _ribbonTabId.ToString(), _aboutPanelId.ToString(),
                isDarkMode
                    ? ImageResources.About_dark_24.ToBitmapImage()
                    : ImageResources.About_light_24.ToBitmapImage());
        }

        /// <summary>
        /// The bool argument is true for a dark theme and is passed straight on to
        /// UpdateRibbonIcons.
        /// </summary>
        void ThemeChanged(object sender, bool isDarkTheme)
        {
            UpdateRibbonIcons(isDarkTheme);
        }
    }
}
