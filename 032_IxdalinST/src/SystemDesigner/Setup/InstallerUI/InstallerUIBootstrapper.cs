/*
 * Entry point of the managed WiX bootstrapper application, registered through the assembly
 * attribute. Run creates an EngineController and runs detection. It then either performs the
 * command-line action without UI and blocks until that finishes, or shows the installer window and
 * runs a WPF dispatcher loop until the window closes. Either way it ends by quitting the engine.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows.Threading;
using System;

[assembly: BootstrapperApplication(typeof(Ixdalin.ST.SystemDesigner.Setup.InstallerUI.InstallerUIBootstrapper))]

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI
{
    // Custom WiX Bootstrapper.
    // Responsible for the main workflow of the bundle.
    // https://wixtoolset.org/documentation/manual/v3/bundle/bootstrapper_basics.html
    public class InstallerUIBootstrapper : BootstrapperApplication
    {
        #region Properties

        /// <summary>
        /// Silent covers every display mode other than Full and Passive.
        /// </summary>
        private bool IsSilentMode => Command.Display != Display.Full && Command.Display != Display.Passive;

        #endregion Properties

        #region Methods

        // Bootstrapper workflow as managed code convention
        // https://wixtoolset.org/documentation/manual/v3/bundle/bootstrapper_basics.html#managed-code
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        protected override void Run()
        {
            // Created first so its engine handlers are registered before the exit-code handlers
            // below.
            var engineController = new EngineController(this);
            Engine.Log(LogLevel.Verbose, "Starting custom bootstrapper.");
            var exitCode = 0;
            if (IsSilentMode)
            {
                // A failed plan sets the exit code because no apply follows it; otherwise the
                // apply status decides.
                PlanComplete += (s, e) => { if (e.Status < 0) exitCode = e.Status; };
                ApplyComplete += (s, e) => exitCode = e.Status;
                Engine.Detect();
                engineController.StartSilentAction(Command.Action);
                engineController.WaitForSilentActionCompleted();
            }
            else
            {
                // The window path is its own method: the silent path needs no WPF types.
                RunWithWindow(engineController);
            }

            // In silent mode exits with the action's status; otherwise exits with code 0.
            Engine.Quit(exitCode);
        }

        private void RunWithWindow(EngineController engineController)
        {
            var userInteraction = new UserInteraction();
            var applicationViewModel = new InstallerWindowViewModel(engineController, userInteraction);

            //call Detect to allow the detection of installed software and prerequites to be discovered.
            //  https://wixtoolset.org/docs/v3/bundle/phases/detect/
            Engine.Detect();
            // Blocks until detection is done so the view model starts with the detect results.
            applicationViewModel.WaitForDetectComplete();

            var installerUiWindow = new InstallerWindow { DataContext = applicationViewModel };
            installerUiWindow.Closed += (s, e) =>
            {
                Engine.Log(LogLevel.Verbose, "Window closing.");
                userInteraction.Shutdown();
            };

            // The window handle exists only once its source is initialized, which Show triggers
            // before ElevateRights needs the handle.
            installerUiWindow.SourceInitialized += (s, e) =>
            {
                engineController.HandleWindow(installerUiWindow);
            };

            Engine.Log(LogLevel.Verbose, "Setup Assistant window created.");
            installerUiWindow.Show();
            Engine.Log(LogLevel.Verbose, "Setup Assistant window shown.");
            if (engineController.ElevateRights())
            {
                Engine.Log(LogLevel.Verbose, "Rights elevation check passed.");
                // Runs the message loop until the Closed handler shuts the dispatcher down.
                Dispatcher.Run();                    
            }
            else
            {
                // Without the required .NET or elevation, the window is closed and Run goes on to
                // quit.
                installerUiWindow.Close();
            }
        }

        #endregion Methods
    }
}
