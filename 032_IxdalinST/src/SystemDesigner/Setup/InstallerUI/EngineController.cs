/*
 * Wraps the WiX bootstrapper engine behind start, cancel and wait methods and turns its callbacks
 * into a small set of events for the installer UI. A Start call resets progress and cancellation
 * state, stores the install path in an engine variable and asks the engine to plan. OnPlanComplete
 * then starts Apply unless planning failed or cancellation was requested, and OnApplyComplete
 * reports completion, cancellation or error and clears IsActionInProgress. Cache and execute
 * progress callbacks feed one combined percentage and are also where a pending cancellation is
 * handed to WiX. HandleWindow must run before elevation or Apply so the engine gets the UI window
 * handle.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;
using EventArgs = System.EventArgs;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI
{
    // Encapsulates the WiX bootstrapper engine, which is responsible for applying the bundle.
    // Allows the Installer UI application to control the engine.
    // https://wixtoolset.org/documentation/manual/v3/bundle/inside_the_bootstrapper_engine.html
    public class EngineController
    {
        /// <summary>
        /// Each log line carries the managed thread id of the calling thread.
        /// </summary>
        private const string LogFormat = "ManagedBootstrapper. ThreadId: {0}. {1}";
        /// <summary>
        /// Names of bundle string variables: the first is written before planning, the second is
        /// read by LaunchTargetName.
        /// </summary>
        private const string InstallPathVariableName = "InstallPathVariable";
        private const string LaunchTargetVariableName = "LaunchTargetVariable";
        /// <summary>
        /// Per-user registry location read by InstalledLocation when no install path is passed to
        /// StartAction.
        /// </summary>
        private const string InstallPathRegistryKeyName = @"Software\Ixdalin\SystemsDesigner";
        private const string InstallPathRegistryValueName = "InstallPath";
        
        // Minimum Net Release version, which is supported by the Installer UI app
        // See: https://docs.microsoft.com.mcas.ms/en-us/dotnet/framework/migration-guide/how-to-determine-which-versions-are-installed
        private const int MinNet46Release = 393295;

        // WiX property, holding the current version of Net installed
        private const string WixNetReleasePropertyName = "NETFRAMEWORK45";

        /// <summary>
        /// Command-line argument checked by IsAutoMode.
        /// </summary>
        private const string AutoModeArg = "-auto";

        // Shell change notification: file associations changed, flush
        private const int ShcneAssocChanged = 0x08000000;
        private const int ShcnfFlush = 0x1000;

        /// <summary>
        /// Highest cache and execute percentages seen in the current action; they only grow until
        /// ResetProgress sets them back to 0.
        /// </summary>
        private int _currentCachingProgress;
        private int _currentExecutingProgress;
        /// <summary>
        /// Cleared by StartAction and set by HandleCancellation.
        /// </summary>
        private bool _cancellationRequestPassedToWix;
        /// <summary>
        /// Net count of ExecutePackageBegin callbacks, up for packages that execute and down for
        /// those that don't; compared with the phase count to block cancellation late in an
        /// upgrade.
        /// </summary>
        private int _executingStartedPackagesCount;
        private readonly BootstrapperApplication _bootstrapper;
        private IntPtr _installerUiWindowHandle;
        /// <summary>
        /// Created by StartSilentAction and waited on by WaitForSilentActionCompleted.
        /// </summary>
        private WaitHandle _waitSilentActionHandle;
        /// <summary>
        /// Starts at 1 so the progress division is defined before WiX reports the phase count.
        /// </summary>
        private int _applyPhaseCount = 1;

        /// <summary>
        /// Subscribes to engine events at construction, so these handlers run before any that
        /// callers add later.
        /// </summary>
        public EngineController(BootstrapperApplication bootstrapper)
        {
            _bootstrapper = bootstrapper;
            Init();
        }

        public bool IsCancellationRequested { get; private set; }

        public bool IsActionInProgress { get; private set; }

        /// <summary>
        /// These three nullable flags stay null until the detect phase reports them.
        /// </summary>
        public bool? IsAlreadyInstalled { get; private set; }

        public bool? IsDowngrading { get; private set; }

        public bool? IsUpgrading { get; private set; }

        /// <summary>
        /// True when the bundle command line contains the exact argument -auto.
        /// </summary>
        public bool IsAutoMode => _bootstrapper.Command.GetCommandLineArgs().Contains(AutoModeArg);

        public string InstalledLocation
        {
            get
            {
                // Throws BrokenBundleStateException when the key is missing; a present key without
                // the value gives null.
                using (var subKey = Registry.CurrentUser.OpenSubKey(InstallPathRegistryKeyName, false))
                {
                    if (subKey == null)
                    {
                        throw new BrokenBundleStateException();
                    }

                    return subKey?.GetValue(InstallPathRegistryValueName) as string;
                }
            }
        }

        public string LaunchTargetName => _bootstrapper.Engine.StringVariables[LaunchTargetVariableName];

        /// <summary>
        /// Handlers start as empty delegates, so raising an event needs no null check.
        /// </summary>
        public event EventHandler<EventArgs<int>> ActionProgressChanged = delegate { };

        public event EventHandler<EventArgs<string>> CurrentPackageChanged = delegate { };

        public event EventHandler<EventArgs<string>> Error = delegate { };

        public event EventHandler<EventArgs<int>> ActionCompleted = delegate { };

        public event EventHandler<System.EventArgs> ActionCancelled = delegate { };

        public event EventHandler<System.EventArgs> DetectCompleted = delegate { };

        public void StartInstallAction(string installLocation)
        {
            StartAction(LaunchAction.Install, installLocation);
        }

        public void StartUninstallAction()
        {
            StartAction(LaunchAction.Uninstall);
        }

        public void StartRepairAction()
        {
            StartAction(LaunchAction.Repair);
        }

        /// <summary>
        /// The waiter is released by a completed apply, or by a failed plan, after which no apply
        /// follows.
        /// </summary>
        public void StartSilentAction(LaunchAction action)
        {
            Log($"Start in Silent mode, Action:{action}.");
            var waitHandle = new AutoResetEvent(false);
            _waitSilentActionHandle = waitHandle;
            // Added after Init's handlers, so OnApplyComplete has raised its events before the
            // waiter is released.
            _bootstrapper.ApplyComplete += (s, e) =>
            {
                waitHandle.Set();
            };

            _bootstrapper.PlanComplete += (s, e) =>
            {
                if (e.Status < 0)
                {
                    waitHandle.Set();
                }
            };

            StartAction(action);
        }

        /// <summary>
        /// Must follow StartSilentAction, which creates the handle; blocks the calling thread until
        /// the handle is released.
        /// </summary>
        public void WaitForSilentActionCompleted()
        {
            Log("Init silent action waiter.");
            _waitSilentActionHandle.WaitOne();
            Log("Silent action completed.");
        }

        // Request cancellation.
        // WiX responses with calling 'OnExecuteProgressChanged' or 'OnCacheAcquireProgress'. Cancellation is handled in this methods.
        // Cancellation is also handled in 'OnApplyComplete' for the case cancellation request is fetched in last progress callback of each phase and 
        // cancellation is not able to be handled there.
        public void RequestCancellation()
        {
            Log("Request cancellation.");
            IsCancellationRequested = true;
            // With nothing in progress, cancellation is reported at once; otherwise it waits for
            // the next engine callback or for OnApplyComplete.
            if (!IsActionInProgress)
            {
                ActionCancelled(this, EventArgs.Empty);
                Log("Cancellation handled.");
            }
        }

        /// <summary>
        /// The handle is valid only after the window's source is initialized; it is later passed to
        /// Elevate and Apply.
        /// </summary>
        public void HandleWindow(Window window)
        {
            _installerUiWindowHandle = new WindowInteropHelper(window).Handle;
        }

        /// <summary>
        /// Returns true when the .NET condition already holds; otherwise it requests elevation and
        /// polls every 50 ms until the engine reports the bundle elevated or an error event
        /// arrives, then returns whether elevation succeeded.
        /// </summary>
        public bool ElevateRights()
        {
            var elevated = false;

            // The engine's condition evaluator compares the WiX property value against the release
            // number.
            var isNetInstalled = _bootstrapper.Engine.EvaluateCondition($"{WixNetReleasePropertyName} >= {MinNet46Release}");
            Log($"Elevate rights required: {!isNetInstalled}.");
            if (!isNetInstalled)
            {
                var elevationErrorOccured = false;
                EventHandler<ErrorEventArgs> handler = (s, e) =>
                {
                    elevationErrorOccured = true;
                };

                _bootstrapper.Error += handler;
                _bootstrapper.Engine.Elevate(_installerUiWindowHandle);
                Log("Rights elevation requested.");
                do
                {
                    Thread.Sleep(50);
                    elevated = _bootstrapper.Engine.EvaluateCondition("WixBundleElevated");
                }
                while (!elevationErrorOccured && !elevated);

                // The temporary handler is removed so later errors no longer set this call's local
                // flag.
                _bootstrapper.Error -= handler;
                Log($"Rights elevation request completed. Elevated: {elevated}");
            }

            // When .NET is present, elevated stays false and the result is true.
            return isNetInstalled | elevated;
        }

        [Localizable(false)]
        public void Log(string message)
        {
            _bootstrapper.Engine.Log(LogLevel.Verbose, string.Format(LogFormat, Thread.CurrentThread.ManagedThreadId, message));
        }

        private void Init()
        {
            Log("EngineController initialization.");
            _bootstrapper.PlanComplete += OnPlanComplete;
            _bootstrapper.ApplyComplete += OnApplyComplete;
            _bootstrapper.DetectBegin += OnDetectBegin;
            _bootstrapper.DetectComplete += OnDetectComplete;
            _bootstrapper.DetectRelatedBundle += OnDetectRelatedBundle;
            _bootstrapper.ExecuteProgress += OnExecuteProgressChanged;
            _bootstrapper.CacheAcquireProgress += OnCacheAcquireProgress;
            _bootstrapper.ApplyPhaseCount += OnApplyPhaseCount;
            _bootstrapper.ExecutePackageBegin += OnExecutePackageBegin;
            _bootstrapper.Error += OnError;
        }

        private void OnApplyPhaseCount(object sender, ApplyPhaseCountArgs e)
        {
            // This count divides the summed progress in RaiseProgressChanged.
            _applyPhaseCount = e.PhaseCount;
            Log($"Apply phase count: {_applyPhaseCount}");
        }

        private void OnError(object sender, ErrorEventArgs e)
        {
            Log($"Error occurred: {e.ErrorMessage}");
            // Returning Cancel from an error callback also uses up the single cancellation passed
            // to WiX for this action.
            HandleCancellation(e);
        }

        private void OnExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            if (e.ShouldExecute)
            {
                _executingStartedPackagesCount++;
            }
            else
            {
                _executingStartedPackagesCount--;
            }

            Log($"Start execute package: {_executingStartedPackagesCount}. ShouldExecute: {e.ShouldExecute}, ID: {e.PackageId}");
            // CurrentPackageChanged fires for packages that won't execute as well.
            CurrentPackageChanged(this, new EventArgs<string>(e.PackageId));
            HandleCancellation(e);
        }

        private void OnDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            Log($"Bundle Installer operation: {e.Operation}");
            // Each related bundle overwrites both flags, so the last one detected decides.
            IsDowngrading = e.Operation == RelatedOperation.Downgrade;
            IsUpgrading = e.Operation == RelatedOperation.MajorUpgrade;
        }

        private void OnDetectBegin(object sender, DetectBeginEventArgs e)
        {
            IsAlreadyInstalled = e.Installed;
            Log($"Already installed: {IsAlreadyInstalled}");
        }

        private void OnDetectComplete(object sender, DetectCompleteEventArgs e)
        {
            DetectCompleted(this, EventArgs.Empty);
            Log("Detect complete.");
        }

        private void OnApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            Log($"Action completed with status {e.Status}");
            // Progress is forced to 100 before the outcome is reported, whatever the status.
            ActionProgressChanged(this, new EventArgs<int>(100));

            // A non-negative status counts as success; a negative one is reported as cancelled if
            // cancellation was requested, otherwise as an error.
            var installationSuccessfullyCompleted = e.Status >= 0;
            if (installationSuccessfullyCompleted)
            {
                ActionCompleted(this, new EventArgs<int>(e.Status));
                Log("Apply successfully completed.");
            }
            else if (IsCancellationRequested)
            {
                ActionCancelled(this, EventArgs.Empty);
                Log("Cancellation request handled.");
            }
            else
            {
                Error(this, new EventArgs<string>("Apply completed with errors"));
                Log("Apply completed with errors.");
            }

            IsActionInProgress = false;
            // The shell is notified on every outcome, including failure and cancellation.
            RefreshDesktop();
        }

        private void OnCacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            ProgressChanged(e.OverallPercentage, ref _currentCachingProgress);
            HandleCancellation(e);
        }

        private void OnExecuteProgressChanged(object sender, ExecuteProgressEventArgs e)
        {
            ProgressChanged(e.OverallPercentage, ref _currentExecutingProgress);
            HandleCancellation(e);
        }

        private void ResetProgress()
        {
            Log("Reset progress.");
            _currentCachingProgress = 0;
            _currentExecutingProgress = 0;
            RaiseProgressChanged();
        }

        private void RaiseProgressChanged()
        {
            // Integer division of the summed percentages; e.g. with two phases, caching at 100 and
            // executing at 50 give (100 + 50) / 2 = 75.
            var overallProgress = (_currentExecutingProgress + _currentCachingProgress) / _applyPhaseCount;
            ActionProgressChanged(this, new EventArgs<int>(overallProgress));
            Log($"Progress changed: {overallProgress}.");
        }

        private void ProgressChanged(int progress, ref int currentProgress)
        {
            // Equal or lower values from WiX are ignored, so reported progress never goes
            // backwards within an action.
            if (currentProgress < progress)
            {
                currentProgress = progress;
                RaiseProgressChanged();
            }
        }

        private void OnPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            Log("Plan complete.");

            // A failed plan is reported as an error even if cancellation was also requested.
            if (e.Status >= 0 && !IsCancellationRequested)
            {
                IsActionInProgress = true;
                // IsActionInProgress is set before Apply, so any cancellation requested from here
                // on goes through the engine callbacks.
                _bootstrapper.Engine.Apply(_installerUiWindowHandle);
                Log("Apply action.");
            }
            else if (e.Status < 0)
            {
                Error(this, new EventArgs<string>("Planning completed with errors."));
                Log("Planning completed with errors.");
            }
            else
            {
                ActionCancelled(this, EventArgs.Empty);
                Log("Cancelled after planning.");
            }
        }

        private void StartAction(LaunchAction action, string installLocation = null)
        {
            Log($"Start {action}.");
            // Without an explicit path, the path stored in the registry is used, which throws if
            // the key is missing.
            if (installLocation == null)
            {
                installLocation = InstalledLocation;
            }

            // State is reset before planning so progress and cancellation from a previous action
            // don't carry over.
            ResetProgress();
            IsCancellationRequested = false;
            _cancellationRequestPassedToWix = false;
            SetInstallLocation(installLocation);
            Log("Install location set: " + installLocation + ".");
            // The planning result arrives through OnPlanComplete, which decides whether Apply
            // starts.
            _bootstrapper.Engine.Plan(action);
        }

        private void SetInstallLocation(string installLocation)
        {
            _bootstrapper.Engine.StringVariables[InstallPathVariableName] = installLocation;
        }

        private void HandleCancellation(ResultEventArgs e)
        {
            // Cancel is passed to WiX at most once per action; later callbacks keep their own
            // result.
            if (IsCancellationRequested
                && CanRequestCancellation()
                && !_cancellationRequestPassedToWix)
            {
                _cancellationRequestPassedToWix = true;
                e.Result = Result.Cancel;
                Log("Cancellation handled.");
            }
        }

        // Disable cancellation request, when
        //  - last element of phase 1 will be installed (depends on detect condition)
        //  - all required elements installed (last phase)
        // Required for upgrading scenario, only. Where upgrade past WiX observes possible 'cleanup actions'.
        // If cancellation request will break this actions, uninstalled elements won't be installed again after cancellation.
        private bool CanRequestCancellation()
        {
            // Example: while upgrading with two phases, once the net count of started packages
            // reaches 2, cancellation is no longer passed on; outside upgrades it is always
            // allowed.
            return !(IsUpgrading == true && _executingStartedPackagesCount == _applyPhaseCount);
        }

        private void RefreshDesktop()
        {
            try
            {
                // Tells the shell that file associations changed and waits for it to process the
                // notification.
                NativeMethods.SHChangeNotify(
                                    ShcneAssocChanged,
                                    ShcnfFlush,
                                    IntPtr.Zero,
                                    IntPtr.Zero
                            );
                Log("Desktop refreshed.");
            }
            catch (DllNotFoundException)
            {
                // No shell outside Windows, so nothing to refresh; the handlers added after this
                // one (the silent action's waiter) still run.
            }
        }
    }
}
