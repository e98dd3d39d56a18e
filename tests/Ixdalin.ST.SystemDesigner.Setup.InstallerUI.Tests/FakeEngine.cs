using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Tests
{
    /// <summary>
    /// Test stand-in for the Burn engine: keeps variables, evaluates simple conditions and answers
    /// detect, plan and apply by calling the bootstrapper application back on another thread, as
    /// the engine does. Apply reports one cached and one executed package over two phases.
    /// </summary>
    internal sealed class FakeEngine : IBootstrapperEngine
    {
        public const string PackageId = "SystemsDesignerSetup";
        private const int NotFound = unchecked((int)0x80070490);
        private const int MoreData = unchecked((int)0x800700EA);
        private const int UserExit = unchecked((int)0x80070642);

        private IBootstrapperApplication _application;

        public ConcurrentDictionary<string, string> Variables { get; } = new ConcurrentDictionary<string, string>();
        public ConcurrentQueue<string> LogLines { get; } = new ConcurrentQueue<string>();
        public bool Installed { get; set; }
        public RelatedOperation? RelatedBundleOperation { get; set; }
        public int PlanStatus { get; set; }
        public int ApplyStatus { get; set; }
        public bool ElevationFails { get; set; }
        public LaunchAction? PlannedAction { get; private set; }
        public int? ExitCode { get; private set; }

        /// <summary>Called while the package executes, with the install folder variable.</summary>
        public Action<string> Executing { get; set; } = folder => { };

        public void Attach(BootstrapperApplication application, LaunchAction action, Display display)
        {
            _application = application;
            var engine = (Engine)Activator.CreateInstance(typeof(Engine), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { this }, null);
            object command = new Command();
            SetField(command, typeof(Command), "action", action);
            SetField(command, typeof(Command), "display", display);
            SetField(application, typeof(BootstrapperApplication), "engine", engine);
            SetField(application, typeof(BootstrapperApplication), "command", command);
        }

        private static void SetField(object target, Type type, string name, object value)
        {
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

        public void SetVariableString(string name, IntPtr value) => Variables[name] = Marshal.PtrToStringUni(value);

        /// <summary>
        /// Understands "NAME >= NUMBER" and a bare variable name (true when set and not 0).
        /// </summary>
        public void EvaluateCondition(string condition, out bool result)
        {
            var parts = condition.Split(new[] { ">=" }, StringSplitOptions.None);
            Variables.TryGetValue(parts[0].Trim(), out var text);
            long.TryParse(text, out var number);
            result = parts.Length == 2 ? number >= long.Parse(parts[1].Trim()) : number != 0;
        }

        public int Elevate(IntPtr hwndParent)
        {
            Task.Run(() =>
            {
                if (ElevationFails)
                {
                    _application.OnError(ErrorType.Elevate, null, 1223, "Elevation refused", 0, 0, new string[0], 0);
                }
                else
                {
                    Variables["WixBundleElevated"] = "1";
                }
            });
            return 0;
        }

        public void Detect(IntPtr hwndParent)
        {
            Task.Run(() =>
            {
                _application.OnDetectBegin(Installed, 1);
                if (RelatedBundleOperation.HasValue)
                {
                    _application.OnDetectRelatedBundle("{33333333-3333-3333-3333-333333333333}", RelationType.Upgrade, string.Empty, true, 0, RelatedBundleOperation.Value);
                }

                _application.OnDetectPackageComplete(PackageId, 0, Installed ? PackageState.Present : PackageState.Absent);
                _application.OnDetectComplete(0);
            });
        }

        public void Plan(LaunchAction action)
        {
            PlannedAction = action;
            Task.Run(() =>
            {
                _application.OnPlanBegin(1);
                _application.OnPlanComplete(PlanStatus);
            });
        }

        public void Apply(IntPtr hwndParent)
        {
            Task.Run(() =>
            {
                _application.OnApplyBegin();
                _application.OnApplyPhaseCount(2);
                var cancelled = _application.OnCacheAcquireProgress(PackageId, PackageId, 100, 100, 100) == Result.Cancel;
                if (!cancelled)
                {
                    cancelled = _application.OnExecutePackageBegin(PackageId, true) == Result.Cancel
                        || _application.OnExecuteProgress(PackageId, 40, 40) == Result.Cancel;
                }

                if (!cancelled)
                {
                    Variables.TryGetValue("InstallPathVariable", out var folder);
                    Executing(folder);
                    cancelled = _application.OnExecuteProgress(PackageId, 100, 100) == Result.Cancel;
                }

                _application.OnApplyComplete(cancelled ? UserExit : ApplyStatus, ApplyRestart.None);
            });
        }

        public void Quit(int dwExitCode) => ExitCode = dwExitCode;

        public void GetPackageCount(out int pcPackages) => pcPackages = 1;
        public int GetVariableNumeric(string wzVariable, out long pllValue) { pllValue = 0; return NotFound; }
        public int GetVariableVersion(string wzVariable, out long pqwValue) { pqwValue = 0; return NotFound; }
        public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut) => throw new NotSupportedException();
        public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut) => throw new NotSupportedException();
        public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult) => throw new NotSupportedException();
        public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult) => throw new NotSupportedException();
        public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash) => throw new NotSupportedException();
        public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath) => throw new NotSupportedException();
        public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword) => throw new NotSupportedException();
        public void SetVariableNumeric(string wzVariable, long llValue) => Variables[wzVariable] = llValue.ToString();
        public void SetVariableVersion(string wzVariable, long qwValue) => throw new NotSupportedException();
        public void CloseSplashScreen() { }
        public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout) => throw new NotSupportedException();
    }
}
