/*
 * Drives the main window by switching CurrentViewModel between one login view model and a device
 * tab view model. At startup the constructor reads the process command line, or, if an
 * encryptedargs option is present, decrypts it into a new argument list using the shell32
 * splitter. It turns those arguments into login details for the login page. A successful login
 * stores the RCP manager, subscribes to its connection changes and loads the device tab.
 * Disconnecting or closing the window disposes the tab and the manager, then returns to the login
 * page, first asking the user to confirm if any templates are unsaved.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using Ixdalin.Frontend.Framework.Wpf;
using Ixdalin.OnvifCameraEventDriverTool.Common;
using Ixdalin.OnvifCameraEventDriverTool.Models;
using Ixdalin.RcpProxy;
using Ixdalin.Utilities;
using log4net;
using Resources = Ixdalin.OnvifCameraEventDriverTool.Properties.Resources;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    /// <summary>
    /// View model for main window.
    /// </summary>
    public class MainWindowViewModel : NotifyDataErrorInfoBase
    {
        #region private fields

        private const string EncryptedArgs = "encryptedargs";

        private string connectedVsgAddress;
        /// <summary>
        /// Fixed value passed to StringEncryption.Decrypt together with the encryptedargs option
        /// value.
        /// </summary>
        private static readonly Guid EntropyInitValue = new Guid("2C8A1651-3C7E-4C93-B79F-2DD426538DEE");
        private static readonly ILog Logger = LogManager.GetLogger(typeof(MainWindowViewModel));
        private VsgLoginDetail vsgData;
        private IVsgRcpManager rcpManager;
        private NotifyDataErrorInfoBase currentViewModel;
        private LoginViewModel loginViewModel;
        private DeviceTabViewModel deviceTabViewModel;
        private bool deviceTabViewDisplayed;

        #endregion

        #region CLI parsing

        /// <summary>
        /// Windows API that splits one command line string into an argv array using shell quoting
        /// rules; it returns a pointer to an array of string pointers, or zero on failure, and
        /// writes the entry count to pNumArgs.
        /// </summary>
        [DllImport("shell32.dll", SetLastError = true)]
        private static extern IntPtr CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string lpCmdLine, out int pNumArgs);

        #endregion

        #region constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public MainWindowViewModel()
        {
            DisconnectCommand = new DelegateCommand(() => { Disconnect(); });
            var cmdLineArgs = Environment.GetCommandLineArgs();
            VsgLoginDetail loginDetail = null;
            var cmdLineArguments = new CmdLineArguments(cmdLineArgs);
            // When encryptedargs is present, its decrypted content replaces the whole argument
            // set, so any plain options given beside it are ignored.
            if (cmdLineArguments.Options.TryGetValue(EncryptedArgs, out string encryptedArgs))
            {
                // More than two parsed entries is treated as mixed input; this only logs a warning
                // and processing still uses the encrypted string.
                if (cmdLineArguments.Count > 2)
                {
                    Logger.Warn("Cannot have encrypted and non-encrypted arguments at same time.");
                }

                Logger.Info("Getting command line arguments via encrypted string.");
                var commandLine = StringEncryption.Decrypt(encryptedArgs, EntropyInitValue);
                if (TryStringToCommandLineArgs(commandLine, out var arguments))
                {
                    cmdLineArguments = new CmdLineArguments(arguments);
                }
                else
                {
                    // A null argument set makes ParserCommandLineArgs return null, so the login
                    // page gets no login details.
                    cmdLineArguments = null;
                }
            }

            // Null when arguments are absent, unparsable or fail validation.
            loginDetail = ParserCommandLineArgs(cmdLineArguments);
            LoadLoginPage(loginDetail);
        }

        #endregion

        #region public properties

        /// <summary>
        /// The command to disconnect VSG.
        /// </summary>
        public DelegateCommand DisconnectCommand { get; }

        /// <summary>
        /// The connected VSG IP address
        /// </summary>
        public string ConnectedVSGAddress
        {
            get => connectedVsgAddress;
            private set => SetProperty(ref connectedVsgAddress, value);
        }

        private ConnectionState vsgConnectionState;

        /// <summary>
        /// The connection state of connected VSG.
        /// </summary>
        public ConnectionState VsgConnectionState
        {
            get => vsgConnectionState;
            set
            {
                // The tooltip is computed from this state and has no setter, so its change must be
                // raised here for bindings to refresh.
                SetProperty(ref vsgConnectionState, value, nameof(VsgConnectionState));
                RaisePropertyChanged(nameof(VsgConnectionStateTooltip));
            }
        }

        /// <summary>
        /// The tooltip to be displayed for the connection state.
        /// </summary>
        public string VsgConnectionStateTooltip
        {
            get
            {
                // Produces the resource text for the state followed by the Online or Offline
                // resource text in parentheses.
                return Resources.VsgConnectionState + " (" +
                       (VsgConnectionState == ConnectionState.Online ? Resources.Online : Resources.Offline) + ")";
            }
        }

        /// <summary>
        /// The version of EVDT tool.
        /// </summary>
        public string ToolVersion
        {
            get
            {
                var assemblyVersion = Assembly.GetEntryAssembly().GetName().Version;
                return $"{Resources.Version}: {assemblyVersion}";
            }
        }

        /// <summary>
        /// Flag indicating to display device tab
        /// </summary>
        public bool DeviceTabViewDisplayed
        {
            get => deviceTabViewDisplayed;
            set => SetProperty(ref deviceTabViewDisplayed, value);
        }

        /// <summary>
        /// The current view model
        /// </summary>
        public NotifyDataErrorInfoBase CurrentViewModel
        {
            get => currentViewModel;
            set => SetProperty(ref currentViewModel, value);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Window closing event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Closing is cancelled only when the device tab has dirty templates and the user picks
            // Cancel. Otherwise Disconnect(true) skips a second prompt.
            if (deviceTabViewModel != null &&
                deviceTabViewModel.HasDirtyTemplate() &&
                (MessageBox.Show($"{Resources.MsgEditedTemplates}\n\n{Resources.MsgClosingQuestion}", Resources.Title, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel))
            {
                e.Cancel = true;
                return;
            }

            Disconnect(true);
        }

        #endregion

        #region private methods

        /// <summary>
        /// One LoginViewModel is kept for the window's lifetime. Removing the handler before adding
        /// it keeps a single OnLoginSucceeded subscription, even though this method runs again
        /// after every disconnect.
        /// </summary>
        private void LoadLoginPage(VsgLoginDetail loginDetail = null)
        {
            if (loginViewModel == null)
            {
                loginViewModel = new LoginViewModel(new RcpProxyFactory());
            }

            loginViewModel.LoginSucceeded -= OnLoginSucceeded;
            loginViewModel.LoginSucceeded += OnLoginSucceeded;

            loginViewModel.RefreshView();
            CurrentViewModel = loginViewModel;
            DeviceTabViewDisplayed = false;
            DisconnectCommand.RaiseCanExecuteChanged();
            // Runs last, so the login view is already current when the details are applied;
            // details are null when coming from Disconnect.
            loginViewModel.SetLoginDetailAndConnect(loginDetail);
        }

        private void LoadDeviceTabPage()
        {
            // Detached while the device tab is shown so a further login event cannot build a
            // second tab; LoadLoginPage reattaches it.
            loginViewModel.LoginSucceeded -= OnLoginSucceeded;
            // A fresh device tab is built for each login around the manager from that login;
            // Disconnect disposes it.
            deviceTabViewModel = new DeviceTabViewModel(rcpManager);
            CurrentViewModel = deviceTabViewModel;
            deviceTabViewModel.UpdateEncodersList();
            DeviceTabViewDisplayed = true;
            DisconnectCommand.RaiseCanExecuteChanged();
        }

        private void OnLoginSucceeded(object sender, LoginSuccessEventArgs e)
        {
            vsgData = e.VsgLoginData;
            rcpManager = e.RcpManager;
            // Same remove-then-add pattern, so repeated logins never stack duplicate state
            // handlers.
            rcpManager.ConnectionStateChanged -= OnVsgConnectionStateChanged;
            rcpManager.ConnectionStateChanged += OnVsgConnectionStateChanged;
            ConnectedVSGAddress = $"{vsgData.NetworkAddress}:{vsgData.Port}";
            VsgConnectionState = ConnectionState.Online;
            LoadDeviceTabPage();
        }

        private void OnVsgConnectionStateChanged(object sender, ConnectionStateChangeArgs e)
        {
            VsgConnectionState = e.IsOnline ? ConnectionState.Online : ConnectionState.Offline;
            Logger.Debug($"VSG connection state changed to {VsgConnectionState}");
        }

        /// <summary>
        /// forceDisconnect skips the unsaved-template prompt; OnWindowClosing passes true because
        /// it has already asked.
        /// </summary>
        private void Disconnect(Boolean forceDisconnect = false)
        {
            if (!forceDisconnect &&
                deviceTabViewModel != null &&
                deviceTabViewModel.HasDirtyTemplate() &&
                (MessageBox.Show($"{Resources.MsgEditedTemplates}\n\n{Resources.MsgDisconnectQuestion}", Resources.Title, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel))
            {
                return;
            }

            // The device tab is disposed before the manager it was built with. The state handler
            // is removed before disposal so this view model stops reacting to a released manager.
            deviceTabViewModel?.Dispose();
            deviceTabViewModel = null;
            if (rcpManager != null)
            {
                rcpManager.ConnectionStateChanged -= OnVsgConnectionStateChanged;
                rcpManager.Dispose();
                rcpManager = null;
            }

            // Resets the status display, then shows the login page with no details.
            VsgConnectionState = ConnectionState.Offline;
            ConnectedVSGAddress = string.Empty;
            LoadLoginPage();
        }

        /// <summary>
        /// Alias lookups: "ip" falls back to "ipAddress", "password" to "pass" and "user" to
        /// "username". Only the address and port are validated; user and password may be absent.
        /// </summary>
        private VsgLoginDetail ParserCommandLineArgs(CmdLineArguments cmdLineArguments)
        {
            if (cmdLineArguments == null)
            {
                return null;
            }

            int portNumber = 0;
            if (!cmdLineArguments.Options.TryGetValue("ip", out string vsgAddress))
            {
                cmdLineArguments.Options.TryGetValue("ipAddress", out vsgAddress);
            }

            if (cmdLineArguments.Options.TryGetValue("port", out string argPortNumber))
            {
                // A non-numeric port leaves portNumber at 0, which the range check below rejects;
                // for example "abc" or "0" both discard the whole set.
                int.TryParse(argPortNumber, out portNumber);
            }

            if (!cmdLineArguments.Options.TryGetValue("password", out string argPassword))
            {
                cmdLineArguments.Options.TryGetValue("pass", out argPassword);
            }

            if (!cmdLineArguments.Options.TryGetValue("user", out string username))
            {
                cmdLineArguments.Options.TryGetValue("username", out username);
            }

            // Accepted ports are 1 to 65535; for example 70000 fails here and no auto login is
            // attempted.
            if (string.IsNullOrWhiteSpace(vsgAddress) || (portNumber <= 0) || (portNumber > 65535))
            {
                Logger.Debug("Login details provided in command line arguments is not valid.");
                return null;
            }

            // An absent password yields an empty SecureString rather than null.
            var securePassword = new SecureString();
            if (argPassword != null)
            {
                foreach (var c in argPassword)
                {
                    securePassword.AppendChar(c);
                }
            }

            Logger.Info("Trying to connect VSG with command line arguments.");

            // A missing or blank user name falls back to "service".
            return new VsgLoginDetail(
                vsgAddress,
                portNumber,
                string.IsNullOrWhiteSpace(username) ? "service" : username,
                securePassword);
        }

        /// <summary>
        /// Returns true with the split arguments. On native failure or a caught access violation it
        /// returns false with an empty array.
        /// </summary>
        private Boolean TryStringToCommandLineArgs(String commandLine, out String[] cmdLineArgs)
        {
            // Gives the out parameter a non-null value on every failure path.
            cmdLineArgs = new String[0];

            int argc;
            IntPtr ptr = CommandLineToArgvW(commandLine, out argc);
            if (ptr == IntPtr.Zero)
            {
                return false;
            }

            try
            {
                cmdLineArgs = new String[argc];
                for (var i = 0; i < argc; ++i)
                {
                    // Each native entry is a pointer, so entry i sits at byte offset i *
                    // IntPtr.Size; in a 64-bit process entry 2 is at byte 16.
                    var pSi = Marshal.ReadIntPtr(ptr, i * IntPtr.Size);
                    cmdLineArgs[i] = Marshal.PtrToStringUni(pSi);
                }

                return true;
            }
            catch (AccessViolationException ex)
            {
                Logger.Error("Error in parsing command line arguments.", ex);
            }
            finally
            {
                // Releases the native array on both success and failure; the finally block runs
                // even after the return inside the try block.
                Marshal.FreeHGlobal(ptr);
            }

            // Reached only after an access violation has been caught and logged.
            return false;
        }

        #endregion
    }
}
