/*
 * Holds the main window's state: the current page, the saved window placement and scale factor
 * from configuration, and the ordered startup checks. The constructor starts on the start page and
 * registers navigation actions that switch the current page between the start and project
 * container view models. StartupCheck runs the checks in order on the first window activation.
 * OnClosed writes the window state back to configuration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Common.Projects.UI;
using TextResources=Ixdalin.ST.SystemsDesigner.Common.Application.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    internal class ApplicationViewModel
    {
        private const string ScaleFactorConfigKey = "ScaleFactor";

        private IConfiguration _config;
        private IProjectService _projectService;
        
        private List<System.Lazy<IStartupChecker, OrderedMetadata>> _startupCheckers;
        
        public string Title { get; set; } = TextResources.Resources.ApplicationTitle;

        public Property<object> CurrentPage { get; private set; } = new Property<object>();

        public ApplicationViewModel(StartViewModel startViewModel, ProjectContainerViewModel projectContainerViewModel, IConfiguration config,
            INavigationService navigation, IProjectService projectService, IShortcutService shortcutService, IPopupManager popupManager,
            IErrorRegistry errorRegistry, IEnumerable<System.Lazy<IStartupChecker, OrderedMetadata>> startupCheckers)
        {
            _projectService = projectService;
            _config = config;
            // Sorted once by metadata Order, so a checker with Order 1 runs before one with Order
            // 2. Lazy defers creating each checker until StartupCheck reaches it.
            _startupCheckers = startupCheckers.OrderBy(l => l.Metadata.Order).ToList();

            ShortcutService = shortcutService;

            StartViewModel = startViewModel;
            ProjectContainerViewModel = projectContainerViewModel;
            
            CurrentPage.Value = StartViewModel;

            // this is needed to run global shortcuts on Start page
            ShortcutService.TryUpdateContext( StartViewModel.GetType().Name );

            PopupManager = popupManager;

            navigation.Register(ProjectContainerViewModel, () => CurrentPage.Value = ProjectContainerViewModel);
            navigation.Register(StartViewModel, () => CurrentPage.Value = StartViewModel);

            State = config.Get<ApplicationWindowState>();
            ScaleFactor = _config.GetValue<double>(ScaleFactorConfigKey);
        }

        public double ScaleFactor { get; }

        public ApplicationWindowState State { get; private set; }

        public StartViewModel StartViewModel { get; private set; }

        public ProjectContainerViewModel ProjectContainerViewModel { get; private set; }

        public IPopupManager PopupManager { get; private set; }

        public IShortcutService ShortcutService { get; private set; }

        public async Task<bool> StartupCheck()
        {
            bool result = true;

            // The loop stops at the first failing check, so later checkers are neither created nor
            // run. For example, checks returning true, false, true run only the first two and give
            // false. With no checkers the result is true.
            for (int i = 0, n = _startupCheckers.Count; result && i < n; i++)
            {
                bool checkResult = await _startupCheckers[i].Value.Check();
                result = result && checkResult;
            }

            return result;
        }

        public void OnClosed()
        {
            // Stored as Manual so that the next start restores the saved Left and Top, subject to
            // the screen check in Application.InitializeWindow.
            State.StartupLocation = WindowStartupLocation.Manual;
            _config.Set(State);
        }
    }
}
