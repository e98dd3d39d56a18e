/*
 * Hosts the WPF application. The constructor merges the registered resource dictionaries,
 * overrides default styles, configures the main window from saved state and registers closing as a
 * navigation target. Run shows the window and opens a project given as the first argument.
 * Activate restores and focuses the window on its dispatcher and handles arguments the same way. A
 * window close is first cancelled and completed only after the closer reports that all projects
 * could be closed. Unhandled dispatcher exceptions are registered as fatal errors and, when
 * recoverable, shown in a popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Forms;
using TextResources=Ixdalin.ST.SystemsDesigner.Common.Application.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Common.UI;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    internal class Application : IApplication
    {
        private readonly System.Windows.Application _app;
        private readonly IErrorRegistry _errors;
        private readonly IProjectService _projectService;
        private readonly IApplicationCloser _applicationCloser;
        private readonly IPopupManager _popupManager;
        private readonly ILogger _logger;

        public Application(
            ApplicationViewModel viewModel,
            ApplicationWindow window,
            IEnumerable<XamlRegistrator> xamls,
            IEnumerable<DefaultStyleRegistrator> defaultStyles,
            IErrorRegistry errors,
            IProjectService projectService,
            INavigationService navigation,
            IApplicationCloser applicationCloser,
            IPopupManager popupManager,
            ILogger logger,
            System.Windows.Application applicationInstance)
        {
            _app = applicationInstance;
            _errors = errors;
            _projectService = projectService;
            _applicationCloser = applicationCloser;
            _popupManager = popupManager;
            _logger = logger;

            // Resources are merged before default styles are set up, because SetupDefaultStyles
            // looks its values up in the application resources.
            SetupResources(_app, xamls);
            SetupDefaultStyles(_app, defaultStyles);
            InitializeWindow(window, viewModel);
            _app.MainWindow = window;

            // Navigating to the closer, as ApplicationCloser.Close does, ends up closing the main
            // window.
            navigation.Register(_applicationCloser, () => CloseApplication());
        }

        public void Run(string[] args)
        {
            _app.DispatcherUnhandledException += App_DispatcherUnhandledException;
            _app.MainWindow.Show();
            
            // parse arguments
            if (args != null)
            {
                if (args.Length > 0)
                {
                    string pathFirstArg = args[0];

                    // ignore args with command line parameters
                    if (!string.IsNullOrEmpty(pathFirstArg) && pathFirstArg[0] != '-')
                    {
                        OpenProjectFromFile(pathFirstArg);
                    }
                }
            }
        }

        public void Activate(string[] args = null)
        {
            if (_app != null && _app.MainWindow != null)
            {
                // Invoke runs the restore, the activation and the file opening on the window's
                // thread and blocks the caller until they finish.
                _app.MainWindow.Dispatcher.Invoke(() =>
                {
                    if (_app.MainWindow.WindowState == WindowState.Minimized)
                    {
                        _app.MainWindow.WindowState = WindowState.Normal;
                    }
                    _app.MainWindow.Activate();

                    // parse arguments
                    if (args != null)
                    {
                        if (args.Length > 0)
                        {
                            string pathFirstArg = args[0];

                            // ignore args with command line parameters
                            if (!string.IsNullOrEmpty(pathFirstArg) && pathFirstArg[0] != '-')
                            {
                                OpenProjectFromFile(pathFirstArg);
                            }
                        }
                    }
                });
            }
        }

        public void OpenProjectFromFile(string path)
        {
            _projectService.Open(path);
        }

        public void CloseApplication()
        {
            _app.MainWindow.Close();
        }

        private void InitializeWindow(ApplicationWindow window, ApplicationViewModel viewModel)
        {
            window.Closing += Closing;
            window.Closed += (s, e) => viewModel.OnClosed();

            // The handler is declared before it is assigned so the lambda can unsubscribe itself.
            // The startup checks therefore run only on the first activation, and a failed check
            // closes the application.
            EventHandler firstActivatedHandler = null;
            firstActivatedHandler = async (s, e) =>
            {
                window.Activated -= firstActivatedHandler;
                if (!await viewModel.StartupCheck())
                {
                    CloseApplication();
                }
            };
            window.Activated += firstActivatedHandler;

            var state = viewModel.State;
            window.WindowStartupLocation = state.StartupLocation;

            if (state.StartupLocation == WindowStartupLocation.Manual)
            {
                // The saved position is used only if its rectangle intersects some screen's
                // working area. For example, Left 5000 on a single 1920-wide screen intersects
                // nothing, so the window is centered.
                if (CheckScreenBounds(new System.Drawing.Rectangle((int)state.Left, (int)state.Top, (int)state.Width, (int)state.Height)))
                {
                    window.Top = state.Top;
                    window.Left = state.Left;
                }
                else
                {
                    window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
            }

            // A saved Minimized state is changed to Normal before the state object reaches the
            // window through the data context.
            if (state.State == WindowState.Minimized)
            {
                state.State = WindowState.Normal;
            }

            window.DataContext = viewModel;
        }

        private bool CheckScreenBounds(System.Drawing.Rectangle windowRect)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(windowRect))
                {
                    return true;
                }
            }

            return false;
        }

        private void Closing(object sender, CancelEventArgs e)
        {
            // Every close request is cancelled first. CanClose then runs asynchronously, and only
            // a true result leads to the real close.
            e.Cancel = true;
            // The continuation may run off the UI thread, so OnAllProjectsClosed marshals its work
            // back to the dispatcher.
            _applicationCloser.CanClose()
                .ContinueWith(t => { if (t.Result) { OnAllProjectsClosed(); } });
        }

        private void OnAllProjectsClosed()
        {
            _app.Dispatcher.Invoke(() =>
            {
                // The handler is removed first, so the Close below is not cancelled again by
                // Closing.
                _app.MainWindow.Closing -= Closing;
                _logger.WritePerformanceInfo();
                _app.MainWindow.Close();
            });
        }

        private void SetupResources(System.Windows.Application app, IEnumerable<XamlRegistrator> xamls)
        {
            // Each registrator's Resource string becomes the Source of a new dictionary, appended
            // to MergedDictionaries in enumeration order.
            xamls.Select(s => new ResourceDictionary { Source = new Uri(s.Resource, UriKind.RelativeOrAbsolute) }).ToList().ForEach(d => app.Resources.MergedDictionaries.Add(d));
        }

        private void SetupDefaultStyles(System.Windows.Application app, IEnumerable<DefaultStyleRegistrator> defaultStyles)
        {
            defaultStyles.ForEach(style =>
            {
                var value = app.TryFindResource(style.ResourceKey);
                // The looked-up resource, possibly null, becomes the default value of that
                // dependency property for the target control type.
                style.Property.OverrideMetadata(style.TargetControlType, new FrameworkPropertyMetadata(value));
            });
        }

        private async void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Exception ex = e.Exception;

            // Every unhandled exception is registered as fatal before the code decides whether to
            // handle it.
            _errors.Register(this, TextResources.Resources.FatalError, ex, ErrorTypes.Exception | ErrorTypes.FatalCore, null, nameof(App_DispatcherUnhandledException));
            // For these three types e.Handled stays false, so the exception remains unhandled.
            if (ex is StackOverflowException || ex is OutOfMemoryException || ex is ThreadAbortException)
            {
                // Just log the exception. The environment is obviously instable
            }
            else
            {
                // Marking the exception handled keeps the application running, and the error popup
                // is awaited afterwards.
                e.Handled = true;
                ErrorPopup popup = new ErrorPopup(TextResources.Resources.FatalError, _logger)
                {
                    MinWidth = 350
                };
                await _popupManager.ShowDialog(popup);
            }
        }
    }
}
