using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Properties;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    /// <summary>
    /// View model of the installer window: walks the wizard pages that apply to the planned
    /// action, then starts plan and apply, shows their progress and the result.
    /// </summary>
    public class InstallerViewModel : INotifyPropertyChanged
    {
        private const int ErrorInstallUserExit = 1602;

        private readonly BootstrapperModel _model;
        private List<InstallerPageBase> _pages;
        private int _pageIndex = -1;
        private bool _isBusy;
        private string _setupContext;
        private string _statusText;

        /// <summary>
        /// View model without a bootstrapper, for pages built outside the installer (designer).
        /// </summary>
        public InstallerViewModel()
        {
            WpfContext = new WpfContext();
            NextCommand = new DelegateCommand(DoNext, CanDoNext);
            BackCommand = new DelegateCommand(DoBack, () => !IsBusy);
            CancelCommand = new DelegateCommand(DoCancel);
            CustomCommand = new DelegateCommand(() => CurrentPage?.CustomAction());
        }

        public InstallerViewModel(BootstrapperModel model)
            : this()
        {
            _model = model;
            _model.PhaseChanged += (sender, args) => WpfContext.BeginInvoke(OnPhaseChanged);
            _model.ProgressChanged += (sender, args) => WpfContext.BeginInvoke(() => OnPropertyChanged(nameof(Progress)));
            _isBusy = true;
            _statusText = Resources.InstallProgressPageView_Initializing;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when the installer is done with its window (finish, cancel, or a passive run's end).
        /// </summary>
        public event EventHandler CloseRequested;

        public WpfContext WpfContext { get; }

        public DelegateCommand NextCommand { get; }

        public DelegateCommand BackCommand { get; }

        public DelegateCommand CancelCommand { get; }

        public DelegateCommand CustomCommand { get; }

        public InstallerPageBase CurrentPage => _pages != null && _pageIndex >= 0 && _pageIndex < _pages.Count ? _pages[_pageIndex] : null;

        public IReadOnlyList<Package> Packages => _model?.Packages;

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(nameof(IsBusy));
                    NextCommand.RaiseCanExecuteChanged();
                    BackCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Text telling which kind of setup runs, shown in the window's header.
        /// </summary>
        public string SetupContext
        {
            get => _setupContext;
            set
            {
                if (_setupContext != value)
                {
                    _setupContext = value;
                    OnPropertyChanged(nameof(SetupContext));
                }
            }
        }

        public string StatusText
        {
            get => _statusText;
            private set
            {
                _statusText = value;
                OnPropertyChanged(nameof(StatusText));
            }
        }

        public int Progress => _model?.Progress ?? 0;

        public bool IsReadyToInstall => _pages != null && CurrentPage == null && Phase == BootstrapperApplicationModel.Phase.Plan && !IsBusy;

        public bool IsFinished => Phase == BootstrapperApplicationModel.Phase.Done;

        public string NextButtonText => IsFinished ? Resources.InstallerView_Finish : CurrentPage == null ? Resources.InstallerView_Install : Resources.InstallerView_Next;

        public bool IsNextButtonVisible => CurrentPage?.IsNextButtonVisible ?? (IsReadyToInstall || IsFinished);

        public bool IsBackButtonVisible => CurrentPage?.IsBackButtonVisible ?? (IsReadyToInstall && FindPage(_pageIndex, -1) >= 0);

        public bool IsCancelButtonVisible => CurrentPage?.IsCancelButtonVisible ?? !IsFinished;

        public bool IsCustomButtonVisible => CurrentPage?.IsCustomButtonVisible ?? false;

        public string CustomButtonText => CurrentPage?.CustomButtonText;

        private BootstrapperApplicationModel.Phase Phase => _model?.CurrentPhase ?? BootstrapperApplicationModel.Phase.Initializing;

        private LaunchAction Action => _model?.PlannedAction ?? LaunchAction.Install;

        /// <summary>
        /// Starts detection; called by the window once it has a handle.
        /// </summary>
        public void Start(IntPtr windowHandle)
        {
            if (_model == null)
            {
                return;
            }

            _model.WindowHandle = windowHandle;
            _model.Initialize();
            _model.StartDetectPhase();
        }

        private void OnPhaseChanged()
        {
            switch (Phase)
            {
                case BootstrapperApplicationModel.Phase.Plan:
                    if (_model.Display == Display.Full && _pages == null)
                    {
                        _pages = PageFactory.CreatePages(_model, this);
                        IsBusy = false;
                        ShowPage(FindPage(-1, 1));
                    }
                    else
                    {
                        IsBusy = true;
                        StatusText = Action == LaunchAction.Uninstall ? Resources.InstallProgressPage_UninstallProgressing : Resources.InstallProgressPage_InstallProgressing;
                    }

                    break;
                case BootstrapperApplicationModel.Phase.Apply:
                    IsBusy = true;
                    StatusText = Action == LaunchAction.Uninstall ? Resources.InstallProgressPage_UninstallProgressing : Resources.InstallProgressPage_InstallProgressing;
                    break;
                case BootstrapperApplicationModel.Phase.Done:
                    IsBusy = false;
                    StatusText = GetSummary();
                    if (_model.Display != Display.Full)
                    {
                        CloseRequested?.Invoke(this, EventArgs.Empty);
                    }

                    break;
            }

            RaiseStateChanged();
        }

        private string GetSummary()
        {
            var uninstall = Action == LaunchAction.Uninstall;
            if (_model.Status == ErrorInstallUserExit || _model.Status == unchecked((int)0x80070642))
            {
                return uninstall ? Resources.InstallProgressPage_UninstallCanceled : Resources.InstallProgressPage_InstallCanceled;
            }

            if (_model.Status < 0)
            {
                return uninstall ? Resources.InstallSummary_UninstallFailed : Resources.InstallSummary_InstallFailed;
            }

            return uninstall ? Resources.InstallSummary_UninstallSuccessful : Resources.InstallSummary_InstallSuccessful;
        }

        private bool CanDoNext()
        {
            if (IsBusy)
            {
                return false;
            }

            var page = CurrentPage;
            return page != null ? page.ValidatePage() : IsReadyToInstall || IsFinished;
        }

        private void DoNext()
        {
            if (IsFinished)
            {
                CloseRequested?.Invoke(this, EventArgs.Empty);
                return;
            }

            var page = CurrentPage;
            if (page == null)
            {
                if (IsReadyToInstall)
                {
                    _model.Plan(_model.PlannedAction);
                }

                return;
            }

            if (!page.ValidatePage() || !page.CommitPage())
            {
                return;
            }

            ShowPage(FindPage(_pageIndex, 1));
        }

        private void DoBack()
        {
            var previous = FindPage(_pageIndex, -1);
            if (previous < 0)
            {
                return;
            }

            CurrentPage?.RollbackPage();
            ShowPage(previous);
        }

        /// <summary>
        /// Cancels a running apply through the engine's progress callbacks; before that, quits with
        /// the user-exit code.
        /// </summary>
        private void DoCancel()
        {
            if (Phase == BootstrapperApplicationModel.Phase.Apply)
            {
                _model.CancelRequested = true;
                return;
            }

            if (_model != null && !IsFinished)
            {
                _model.Status = ErrorInstallUserExit;
            }

            CloseRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Index of the next page in the direction that should be shown for the planned action;
        /// the page count (going forward) or -1 (going back) when there is none.
        /// </summary>
        private int FindPage(int from, int direction)
        {
            if (_pages == null)
            {
                return -1;
            }

            for (var i = from + direction; i >= 0 && i < _pages.Count; i += direction)
            {
                if (_pages[i].ShouldBeDisplayed(Action))
                {
                    return i;
                }
            }

            return direction > 0 ? _pages.Count : -1;
        }

        private void ShowPage(int index)
        {
            _pageIndex = index;
            CurrentPage?.Initialize();
            RaiseStateChanged();
        }

        private void RaiseStateChanged()
        {
            OnPropertyChanged(nameof(CurrentPage));
            OnPropertyChanged(nameof(IsReadyToInstall));
            OnPropertyChanged(nameof(IsFinished));
            OnPropertyChanged(nameof(NextButtonText));
            OnPropertyChanged(nameof(IsNextButtonVisible));
            OnPropertyChanged(nameof(IsBackButtonVisible));
            OnPropertyChanged(nameof(IsCancelButtonVisible));
            OnPropertyChanged(nameof(IsCustomButtonVisible));
            OnPropertyChanged(nameof(CustomButtonText));
            NextCommand.RaiseCanExecuteChanged();
            BackCommand.RaiseCanExecuteChanged();
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
