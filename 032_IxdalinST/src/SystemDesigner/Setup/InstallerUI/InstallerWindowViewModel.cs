using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages;
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages.Exceptions;
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.TextResources;
using Ixdalin.ST.SystemsDesigner.Common.Registration;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI
{
    /// <summary>
    /// View model of the installer window: walks the wizard stages, starts the engine's actions,
    /// follows their progress and writes the installed application's configuration.
    /// </summary>
    public class InstallerWindowViewModel : INotifyPropertyChanged
    {
        public const string EulaDocumentName = "Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Eula.rtf";

        private const string AppConfigFileName = "appsettings.json";
        private const string ServerUrlKey = "ServerURL";
        private const string InstallationMarkerKey = "InstallationMarker";
        private const string LanguageKey = "Language";
        private const string InstallationDateFormat = "yyyy-MM-dd HH:mm:ss";
        private const string InstanceMutexName = "Ixdalin.ST.SystemDesigner.Setup.InstallerUI";

        // One per process: a second installer process finds it already created.
        private static Mutex _instanceMutex;
        private static bool _isSecondInstance;

        private readonly EngineController _engineController;
        private readonly UserInteraction _userInteraction;
        private readonly ISystemInformationProvider _systemInformationProvider = new SystemInformationProvider();
        private readonly ICryptographyProvider _cryptographyProvider = new CryptographyProvider();
        private readonly ManualResetEvent _detectCompleted = new ManualResetEvent(false);
        private readonly List<DelegateCommand> _commands = new List<DelegateCommand>();
        private readonly InstallationWizardData _data;

        private IStage _currentStage;
        private TextResourcesData _texts;
        private SupportedLanguageInfo _selectedLanguage;
        private int _progress;
        private string _currentPackage;
        private string _message;
        private string _previousServerUrl;
        private string _previousInstallationMarker;

        public InstallerWindowViewModel(EngineController engineController, UserInteraction userInteraction)
        {
            _engineController = engineController;
            _userInteraction = userInteraction;
            _data = new InstallationWizardData(this) { IsAutoMode = engineController.IsAutoMode };

            NextCommand = CreateCommand(() => MoveTo(CurrentStage.MoveForward()), () => CurrentStage?.CanMoveForward() == true);
            BackCommand = CreateCommand(() => MoveTo(CurrentStage.MoveBackward()), () => CurrentStage?.CanMoveBackward() == true);
            BrowseCommand = CreateCommand(() => InstallLocation = _userInteraction.BrowseInstallLocation(InstallLocation));
            InstallCommand = CreateCommand(Install, () => CurrentStage?.CanMoveForward() == true);
            UninstallCommand = CreateCommand(() => StartMaintenance(WizardActions.Uninstall));
            RepairCommand = CreateCommand(() => StartMaintenance(WizardActions.Repair));
            CancelCommand = CreateCommand(_engineController.RequestCancellation);
            FinishCommand = CreateCommand(Finish);

            _engineController.DetectCompleted += (s, e) => _detectCompleted.Set();
            _engineController.ActionProgressChanged += (s, e) => Progress = e.Value;
            _engineController.CurrentPackageChanged += (s, e) => CurrentPackage = e.Value;
            _engineController.Error += (s, e) => MoveOnError(e.Value);
            _engineController.ActionCancelled += (s, e) => MoveTo(CurrentStage.MoveOnCancel());
            _engineController.ActionCompleted += (s, e) => OnActionCompleted();

            SelectedLanguage = new TextResourcesData(GetSystemLanguage()).DefaultCulture;
            lock (typeof(InstallerWindowViewModel))
            {
                if (_instanceMutex == null)
                {
                    _instanceMutex = new Mutex(false, InstanceMutexName, out var createdNew);
                    _isSecondInstance = !createdNew;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public DelegateCommand NextCommand { get; }

        public DelegateCommand BackCommand { get; }

        public DelegateCommand BrowseCommand { get; }

        public DelegateCommand InstallCommand { get; }

        public DelegateCommand UninstallCommand { get; }

        public DelegateCommand RepairCommand { get; }

        public DelegateCommand CancelCommand { get; }

        public DelegateCommand FinishCommand { get; }

        public IStage CurrentStage
        {
            get => _currentStage;
            private set => SetField(ref _currentStage, value);
        }

        public List<SupportedLanguageInfo> SupportedLanguages => TextResourcesData.SupportedLanguages;

        /// <summary>
        /// Texts of the selected language, bound by key from the window.
        /// </summary>
        public TextResourcesData Texts
        {
            get => _texts;
            private set => SetField(ref _texts, value);
        }

        public SupportedLanguageInfo SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                if (value == null)
                {
                    return;
                }

                _data.SelectedLanguageCode = value.Code;
                Texts = new TextResourcesData(value.Code);
                _userInteraction.UpdateUICulture(CultureInfo.GetCultureInfo(value.Code));
                SetField(ref _selectedLanguage, value);
            }
        }

        public string EulaDocument => EulaDocumentName;

        public bool IsEulaAccepted
        {
            get => _data.IsEulaAccepted;
            set
            {
                _data.IsEulaAccepted = value;
                OnPropertyChanged();
                RaiseCanExecuteChanged();
            }
        }

        public string InstallLocation
        {
            get => _data.InstallLocation;
            set
            {
                _data.InstallLocation = value;
                OnPropertyChanged();
            }
        }

        public WizardActions? WizardAction => _data.WizardAction;

        /// <summary>
        /// False shows the warning that the operating system is not a recommended one.
        /// </summary>
        public bool IsRecommendedOs { get; } = OsVersionChecker.IsRecommendedVersion();

        public int Progress
        {
            get => _progress;
            private set => SetField(ref _progress, value);
        }

        public string CurrentPackage
        {
            get => _currentPackage;
            private set => SetField(ref _currentPackage, value);
        }

        /// <summary>
        /// The last error or refused step, shown under the current page.
        /// </summary>
        public string Message
        {
            get => _message;
            private set => SetField(ref _message, value);
        }

        /// <summary>
        /// Blocks until the engine has detected the installed state, then opens the first page
        /// that state calls for.
        /// </summary>
        public void WaitForDetectComplete()
        {
            _detectCompleted.WaitOne();
            try
            {
                MoveTo(CreateFirstStage());
            }
            catch (BrokenBundleStateException e)
            {
                _currentStage = new ErrorStage(_data);
                MoveOnError(e.Message);
            }
        }

        private IStage CreateFirstStage()
        {
            if (_isSecondInstance)
            {
                return new SecondInstallerInstanceStage(_data);
            }

            if (_engineController.IsDowngrading == true)
            {
                return new DowngradingStage(_data);
            }

            if (_engineController.IsUpgrading == true)
            {
                InstallLocation = _engineController.InstalledLocation;
                return new UpgradingStage(_data);
            }

            if (_engineController.IsAlreadyInstalled == true)
            {
                return new UninstallRepairStage(_data);
            }

            InstallLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Ixdalin", "SystemsDesigner");
            return new SelectLanguageStage(_data);
        }

        private void Install()
        {
            var progressStage = CurrentStage.MoveForward();
            if (_data.WizardAction == WizardActions.Upgrade)
            {
                // The upgrade replaces the configuration file; the server and the installation
                // marker of the installed version are written back once it completes.
                var previousConfigPath = Path.Combine(InstallLocation, AppConfigFileName);
                if (File.Exists(previousConfigPath))
                {
                    _previousServerUrl = AppConfigHelper.GetPropertyValue(previousConfigPath, ServerUrlKey) as string;
                    _previousInstallationMarker = AppConfigHelper.GetPropertyValue(previousConfigPath, InstallationMarkerKey) as string;
                }
            }

            MoveTo(progressStage);
            _engineController.StartInstallAction(InstallLocation);
        }

        private void StartMaintenance(WizardActions action)
        {
            _data.WizardAction = action;
            MoveTo(CurrentStage.MoveForward());
            if (action == WizardActions.Uninstall)
            {
                _engineController.StartUninstallAction();
            }
            else
            {
                _engineController.StartRepairAction();
            }
        }

        private void OnActionCompleted()
        {
            if (_data.WizardAction == WizardActions.Install || _data.WizardAction == WizardActions.Upgrade)
            {
                try
                {
                    WriteAppConfig(Path.Combine(InstallLocation, AppConfigFileName));
                }
                catch (AppConfigException e)
                {
                    MoveOnError(e.Message);
                    return;
                }
            }

            MoveTo(CurrentStage.MoveForward());
        }

        private void WriteAppConfig(string configPath)
        {
            if (_previousServerUrl != null)
            {
                AppConfigHelper.SetPropertyValue(configPath, ServerUrlKey, _previousServerUrl);
            }

            // The installation date, encrypted with this computer's signature, is what the
            // application reads back as its installation date.
            var marker = _previousInstallationMarker ?? _cryptographyProvider.Encrypt(
                DateTime.Now.ToString(InstallationDateFormat, CultureInfo.InvariantCulture),
                _systemInformationProvider.ComputerSignature);
            AppConfigHelper.SetPropertyValue(configPath, InstallationMarkerKey, marker);

            if (_data.WizardAction == WizardActions.Install)
            {
                AppConfigHelper.SetPropertyValue(configPath, LanguageKey, _data.SelectedLanguageCode);
            }
        }

        private void Finish()
        {
            if (CurrentStage is ActionCompletedStage
                && (_data.WizardAction == WizardActions.Install || _data.WizardAction == WizardActions.Upgrade))
            {
                Process.Start(new ProcessStartInfo(Path.Combine(InstallLocation, _engineController.LaunchTargetName))
                {
                    WorkingDirectory = InstallLocation,
                    UseShellExecute = false
                });
            }

            _userInteraction.Shutdown();
        }

        private void MoveOnError(string message)
        {
            Message = message;
            MoveTo(CurrentStage.MoveOnError());
        }

        private void MoveTo(IStage stage)
        {
            CurrentStage = stage;
            OnPropertyChanged(nameof(WizardAction));
            RaiseCanExecuteChanged();
            stage.OnEnter();
        }

        /// <summary>
        /// A step the current page refuses (no language, EULA not accepted, no location) leaves
        /// the page open with the reason as the message.
        /// </summary>
        private DelegateCommand CreateCommand(Action execute, Func<bool> canExecute = null)
        {
            var command = new DelegateCommand(
                () =>
                {
                    try
                    {
                        Message = null;
                        execute();
                    }
                    catch (Exception e) when (e is LanguageNotSetException || e is EulaNotAcceptedException
                                              || e is InstallLocationIsEmptyException || e is WizardActionNotSetException)
                    {
                        Message = e.Message;
                    }
                    catch (Exception e) when (e is BrokenBundleStateException || e is AppConfigException)
                    {
                        MoveOnError(e.Message);
                    }
                },
                canExecute);
            _commands.Add(command);
            return command;
        }

        private void RaiseCanExecuteChanged()
        {
            _commands.ForEach(command => command.RaiseCanExecuteChanged());
        }

        private static string GetSystemLanguage()
        {
            try
            {
                return CultureInfo.GetCultureInfo(NativeMethods.GetSystemDefaultUILanguage()).Name;
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                // No kernel32 outside Windows: the installed UI culture is the same setting there.
                return CultureInfo.InstalledUICulture.Name;
            }
        }

        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
