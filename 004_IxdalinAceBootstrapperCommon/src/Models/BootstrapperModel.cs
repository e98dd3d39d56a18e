using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    /// <summary>
    /// Joins the bootstrapper application, its install strategy and the bundle data: it runs the
    /// engine's detect, plan and apply phases, keeps the packages' states and gives access to the
    /// engine's variables and log.
    /// </summary>
    public class BootstrapperModel : BootstrapperApplicationModel
    {
        private readonly BootstrapperApplication _application;
        private readonly IBundleProvider _bundleProvider;
        private int _cacheProgress;
        private int _executeProgress;

        /// <summary>
        /// Model without an engine, for view models built outside the bootstrapper (designer).
        /// </summary>
        public BootstrapperModel()
        {
            CommandLineArguments = new Dictionary<string, string>();
            Packages = Array.Empty<Package>();
        }

        public BootstrapperModel(BootstrapperApplication application, IInstallStrategy installStrategy, IBundleProvider bundleProvider)
            : this()
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            InstallStrategy = installStrategy ?? throw new ArgumentNullException(nameof(installStrategy));
            _bundleProvider = bundleProvider ?? throw new ArgumentNullException(nameof(bundleProvider));
        }

        public event EventHandler PhaseChanged;

        public event EventHandler ProgressChanged;

        public IInstallStrategy InstallStrategy { get; }

        public Dictionary<string, string> CommandLineArguments { get; }

        public Bundle Bundle { get; private set; }

        public IReadOnlyList<Package> Packages { get; private set; }

        /// <summary>
        /// The action the packages are planned for; the command's action once detect is done.
        /// </summary>
        public LaunchAction PlannedAction { get; private set; }

        /// <summary>
        /// Result (HRESULT or exit code) of the last phase; 0 on success. Handed to the engine on quit.
        /// </summary>
        public int Status { get; set; }

        public int Progress => (_cacheProgress + _executeProgress) / 2;

        public bool CancelRequested { get; set; }

        /// <summary>
        /// Handle of the installer window, passed to the engine on apply; zero when silent.
        /// </summary>
        public IntPtr WindowHandle { get; set; }

        public Display Display => _application?.Command.Display ?? Display.Unknown;

        public void Log(LogLevel level, string message)
        {
            _application?.Engine?.Log(level, "[ACE] " + message);
        }

        /// <summary>
        /// Value of a string variable of the engine, or null when the bundle does not define it.
        /// </summary>
        public string GetStringVariable(string name)
        {
            var engine = _application?.Engine;
            if (engine == null || !engine.StringVariables.Contains(name))
            {
                return null;
            }

            return engine.StringVariables[name];
        }

        /// <summary>
        /// Sets a string variable of the engine; a null value is written as an empty string.
        /// </summary>
        public void UpdateStringVariable(string name, string value)
        {
            var engine = _application?.Engine;
            if (engine != null)
            {
                engine.StringVariables[name] = value ?? string.Empty;
            }
        }

        public void UpdateStringVariable(string name, SecureString value)
        {
            var engine = _application?.Engine;
            if (engine != null)
            {
                engine.SecureStringVariables[name] = value;
            }
        }

        /// <summary>
        /// Hands the command line's key=value arguments to the engine's variables; exclude=... names
        /// packages the install strategy skips.
        /// </summary>
        public void ApplyCommandLineArguments(string[] commandLineArgs)
        {
            var engine = _application.Engine;
            foreach (string commandLineArg in commandLineArgs)
            {
                // Split on every '=', so a value that itself contains '=' gives more than two
                // parts and the whole argument is skipped.
                string[] parts = commandLineArg.Split('=');
                if (parts.Length != 2)
                {
                    engine.Log(LogLevel.Error, "[ACE] Invalid command line argument: " + commandLineArg);
                    continue;
                }
                string key = parts[0];
                string value = parts[1];
                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
                {
                    engine.Log(LogLevel.Error, "[ACE] Invalid command line argument: " + commandLineArg);
                }
                else if (string.Equals("exclude", key.ToLowerInvariant()))
                {
                    // Entries are split on commas or semicolons and added as given, so empty
                    // entries from doubled separators are kept.
                    string[] excludedPackageIds = value.Split(',', ';');
                    if (excludedPackageIds.Length != 0)
                    {
                        InstallStrategy.ExcludePackageIds.AddRange(excludedPackageIds);
                    }
                }
                else
                {
                    CommandLineArguments.Add(key, value);
                    string loggedOldValue = "<not set>";
                    if (engine.StringVariables.Contains(key))
                    {
                        loggedOldValue = engine.StringVariables[key];
                    }
                    else if (engine.SecureStringVariables.Contains(key))
                    {
                        loggedOldValue = "*****";
                    }
                    string loggedNewValue = value;
                    // Any key containing "password", in any case, has both its old and new values
                    // masked in the log, even when the old value is a plain string variable.
                    if (key.IndexOf("password", 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        loggedOldValue = "*****";
                        loggedNewValue = "*****";
                    }
                    engine.Log(LogLevel.Standard, "Using '" + key + "' from command line: " + loggedOldValue + " > " + loggedNewValue);
                    // The value is written as a plain string variable, even when the old value was
                    // a secure string variable.
                    engine.StringVariables[key] = value;
                }
            }
        }

        /// <summary>
        /// Reads the bundle, hands the model to the install strategy and listens to the engine.
        /// </summary>
        public void Initialize()
        {
            Bundle = _bundleProvider.GetBundle();
            Packages = Bundle?.Packages ?? Array.Empty<Package>();
            InstallStrategy.SetBootstrapperModel(this);

            _application.DetectRelatedBundle += OnDetectRelatedBundle;
            _application.DetectRelatedMsiPackage += OnDetectRelatedMsiPackage;
            _application.DetectPackageComplete += OnDetectPackageComplete;
            _application.DetectComplete += OnDetectComplete;
            _application.PlanPackageBegin += OnPlanPackageBegin;
            _application.PlanComplete += OnPlanComplete;
            _application.CacheAcquireProgress += OnCacheAcquireProgress;
            _application.ExecuteProgress += OnExecuteProgress;
            _application.Error += OnError;
            _application.ApplyComplete += OnApplyComplete;
        }

        public void StartDetectPhase()
        {
            SetPhase(Phase.Detect);
            _application.Engine.Detect();
        }

        /// <summary>
        /// Plans the packages' requested states for the action; apply follows when planning succeeds.
        /// </summary>
        public void Plan(LaunchAction action)
        {
            PlannedAction = action;
            SetPhase(Phase.Plan);
            _application.Engine.Plan(action);
        }

        public void Quit()
        {
            _application?.Engine?.Quit(Status);
        }

        private Package FindPackage(string packageId)
        {
            return Packages.FirstOrDefault(p => string.Equals(p.Id, packageId, StringComparison.Ordinal));
        }

        private void SetPhase(Phase phase)
        {
            CurrentPhase = phase;
            PhaseChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            Log(LogLevel.Verbose, $"Related bundle {e.ProductCode} {e.Version}: {e.Operation}");
            if (Bundle != null)
            {
                Bundle.RelatedBundle = new RelatedBundle { ProductCode = e.ProductCode, Version = e.Version, Operation = e.Operation };
            }
        }

        private void OnDetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
        {
            var package = FindPackage(e.PackageId);
            if (package != null)
            {
                package.RelatedPackage = new RelatedBundle { ProductCode = e.ProductCode, Version = e.Version, Operation = e.Operation };
            }
        }

        private void OnDetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            var package = FindPackage(e.PackageId);
            if (package != null)
            {
                package.PackageState = e.State;
            }
        }

        /// <summary>
        /// Sets every package's requested state from the strategy's default plan for the command's
        /// action. Without a full UI the plan starts at once; the wizard starts it otherwise.
        /// </summary>
        private void OnDetectComplete(object sender, DetectCompleteEventArgs e)
        {
            Status = e.Status;
            if (e.Status < 0)
            {
                Log(LogLevel.Error, $"Detect failed: 0x{e.Status:X8}");
                SetPhase(Phase.Done);
                return;
            }

            PlannedAction = _application.Command.Action;
            SetPhase(Phase.Plan);
            foreach (var package in Packages)
            {
                var plan = InstallStrategy.GetDefaultPlan(PlannedAction, package);
                package.RequestState = InstallStrategy.GetRequestState(plan, package);
                Log(LogLevel.Standard, $"{package.Id}: {package.PackageState}, planned {plan} ({package.RequestState})");
            }

            if (Display != Display.Full)
            {
                Plan(PlannedAction);
            }
        }

        private void OnPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            var package = FindPackage(e.PackageId);
            if (package != null)
            {
                e.State = package.RequestState;
            }
        }

        private void OnPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            Status = e.Status;
            if (e.Status < 0)
            {
                Log(LogLevel.Error, $"Plan failed: 0x{e.Status:X8}");
                SetPhase(Phase.Done);
                return;
            }

            SetPhase(Phase.Apply);
            _application.Engine.Apply(WindowHandle);
        }

        private void OnCacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            _cacheProgress = e.OverallPercentage;
            ProgressChanged?.Invoke(this, EventArgs.Empty);
            e.Result = CancelRequested ? Result.Cancel : Result.Ok;
        }

        private void OnExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            _executeProgress = e.OverallPercentage;
            ProgressChanged?.Invoke(this, EventArgs.Empty);
            e.Result = CancelRequested ? Result.Cancel : Result.Ok;
        }

        private void OnError(object sender, ErrorEventArgs e)
        {
            Log(LogLevel.Error, $"{e.PackageId}: {e.ErrorCode} {e.ErrorMessage}");
        }

        private void OnApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            Status = e.Status;
            SetPhase(Phase.Done);
        }
    }
}
