using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Tests
{
    /// <summary>
    /// Test stand-in for the Burn engine: keeps variables, answers detect, plan and apply by
    /// calling the bootstrapper application back on another thread, as the engine does.
    /// </summary>
    internal sealed class FakeEngine : IBootstrapperEngine
    {
        private const int NotFound = unchecked((int)0x80070490);
        private const int MoreData = unchecked((int)0x800700EA);

        private IBootstrapperApplication _application;

        public ConcurrentDictionary<string, string> Variables { get; } = new ConcurrentDictionary<string, string>();
        public Dictionary<string, PackageState> DetectedStates { get; } = new Dictionary<string, PackageState>();
        public Dictionary<string, RelatedOperation> RelatedMsiPackages { get; } = new Dictionary<string, RelatedOperation>();
        public RelatedOperation? RelatedBundleOperation { get; set; }
        public ConcurrentDictionary<string, RequestState> PlannedStates { get; } = new ConcurrentDictionary<string, RequestState>();
        public ConcurrentQueue<string> LogLines { get; } = new ConcurrentQueue<string>();
        public LaunchAction? PlannedAction { get; private set; }
        public bool Applied { get; private set; }
        public int DetectStatus { get; set; }
        public int ApplyStatus { get; set; }
        public int? ExitCode { get; private set; }
        public ManualResetEventSlim Quitted { get; } = new ManualResetEventSlim();

        /// <summary>
        /// Hands the engine and the command to the application, as the engine's host does.
        /// </summary>
        public void Attach(BootstrapperApplication application, LaunchAction action, Display display, string commandLine = null)
        {
            _application = application;
            var engine = (Engine)Activator.CreateInstance(typeof(Engine), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { this }, null);
            object command = new Command();
            SetField(command, "action", action);
            SetField(command, "display", display);
            SetField(command, "wzCommandLine", commandLine);
            SetField(application, "engine", engine);
            SetField(application, "command", command);
        }

        public void Start()
        {
            _application.OnStartup();
        }

        private static void SetField(object target, string name, object value)
        {
            var type = target is BootstrapperApplication ? typeof(BootstrapperApplication) : target.GetType();
            type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        public void Log(LogLevel level, string message) => LogLines.Enqueue(message);

        public int GetVariableString(string name, IntPtr value, ref int pcchValue)
        {
            if (!Variables.TryGetValue(name, out var text))
            {
                return NotFound;
            }

            if (value == IntPtr.Zero || pcchValue <= text.Length)
            {
                pcchValue = text.Length + 1;
                return MoreData;
            }

            var chars = (text + "\0").ToCharArray();
            Marshal.Copy(chars, 0, value, chars.Length);
            return 0;
        }

        public void SetVariableString(string name, IntPtr value)
        {
            if (value == IntPtr.Zero)
            {
                Variables.TryRemove(name, out _);
            }
            else
            {
                Variables[name] = Marshal.PtrToStringUni(value);
            }
        }

        public void Detect(IntPtr hwndParent)
        {
            Task.Run(() =>
            {
                if (RelatedBundleOperation.HasValue)
                {
                    _application.OnDetectRelatedBundle("{33333333-3333-3333-3333-333333333333}", RelationType.Upgrade, string.Empty, true, 0, RelatedBundleOperation.Value);
                }

                foreach (var related in RelatedMsiPackages)
                {
                    _application.OnDetectRelatedMsiPackage(related.Key, "{44444444-4444-4444-4444-444444444444}", true, 0, related.Value);
                }

                foreach (var package in DetectedStates)
                {
                    _application.OnDetectPackageComplete(package.Key, 0, package.Value);
                }

                _application.OnDetectComplete(DetectStatus);
            });
        }

        public void Plan(LaunchAction action)
        {
            PlannedAction = action;
            Task.Run(() =>
            {
                foreach (var package in DetectedStates.Keys)
                {
                    var state = RequestState.None;
                    _application.OnPlanPackageBegin(package, ref state);
                    PlannedStates[package] = state;
                }

                _application.OnPlanComplete(0);
            });
        }

        public void Apply(IntPtr hwndParent)
        {
            Applied = true;
            Task.Run(() =>
            {
                _application.OnApplyBegin();
                _application.OnApplyComplete(ApplyStatus, ApplyRestart.None);
            });
        }

        public void Quit(int dwExitCode)
        {
            ExitCode = dwExitCode;
            Quitted.Set();
        }

        public void GetPackageCount(out int pcPackages) => pcPackages = DetectedStates.Count;
        public int GetVariableNumeric(string wzVariable, out long pllValue) { pllValue = 0; return NotFound; }
        public int GetVariableVersion(string wzVariable, out long pqwValue) { pqwValue = 0; return NotFound; }
        public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut) => throw new NotSupportedException();
        public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut) => throw new NotSupportedException();
        public void EvaluateCondition(string wzCondition, out bool pf) => throw new NotSupportedException();
        public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult) => throw new NotSupportedException();
        public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult) => throw new NotSupportedException();
        public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash) => throw new NotSupportedException();
        public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath) => throw new NotSupportedException();
        public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword) => throw new NotSupportedException();
        public void SetVariableNumeric(string wzVariable, long llValue) => Variables[wzVariable] = llValue.ToString();
        public void SetVariableVersion(string wzVariable, long qwValue) => throw new NotSupportedException();
        public void CloseSplashScreen() { }
        public int Elevate(IntPtr hwndParent) => 0;
        public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout) => throw new NotSupportedException();
    }
}
