/*
 * Backs a login form for the streaming gateway: it validates address and port as they are typed,
 * builds an RCP client from the entered credentials, and verifies the login through a callback
 * bridged into a task. On success it raises LoginSucceeded with the login details and the created
 * manager. On failure it shows a message whose text and category depend on the response status,
 * and it re-enables the form. A connection starts from ConnectCommand, or from
 * SetLoginDetailAndConnect with supplied details; a scanned device only fills in host and port.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Threading.Tasks;
using Ixdalin.Frontend.Framework.Wpf;
using Ixdalin.Frontend.Framework.Wpf.Controls;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.OnvifCameraEventDriverTool.Common;
using Ixdalin.OnvifCameraEventDriverTool.Models;
using Ixdalin.OnvifCameraEventDriverTool.Properties;
using Ixdalin.RcpProxy;
using Ixdalin.VideoSdkApi;
using log4net;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    public class LoginViewModel : NotifyDataErrorInfoBase
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(LoginViewModel));

        private readonly IRcpProxyFactory rcpProxyFactory;
        /// <summary>
        /// Message and Category drive the info banner; the constructor's PropertyChanged handler
        /// overwrites them whenever validation errors change.
        /// </summary>
        private string message = null;
        private CommonInfoCategory category = CommonInfoCategory.None;
        private VsgLoginDetail loginDetails;

        /// <summary>
        /// Form defaults before any login; enableForm gates ConnectCommand together with the
        /// validation errors.
        /// </summary>
        private bool enableForm = true;
        private string networkAddress = "localhost";
        private string port = 8443.ToString();
        private string userName = "service";
        private SecureString password = new SecureString();

        public event EventHandler<LoginSuccessEventArgs> LoginSucceeded;

        public LoginViewModel(IRcpProxyFactory rcpProxyFactory)
        {
            ArgumentGuard.VerifyNullObject(rcpProxyFactory, "rcpProxyFactory");

            this.rcpProxyFactory = rcpProxyFactory;
            loginDetails = new VsgLoginDetail();
            ConnectCommand = new DelegateCommand(OnConnect, CanConnect);

            // Reacts only to ErrorString and Password changes. With errors, Message shows the
            // error text without trailing line breaks; without errors, both banner fields are
            // cleared. Setting Message or Category raises PropertyChanged again, but the name
            // check ignores it. CanConnect is re-evaluated either way.
            PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(ErrorString) || args.PropertyName == nameof(Password))
                {
                    if (HasErrors)
                    {
                        Message = ErrorString.TrimEnd('\n', '\r');
                        Category = CommonInfoCategory.Error;
                    }
                    else
                    {
                        Message = string.Empty;
                        Category = CommonInfoCategory.None;
                    }
                    ConnectCommand.RaiseCanExecuteChanged();
                }
            };
        }

        #region Properties

        public DelegateCommand ConnectCommand { get; }

        public CommonInfoCategory Category
        {
            get => category;
            set => SetProperty(ref category, value);
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        public string NetworkAddress
        {
            get => networkAddress;
            set
            {
                // The value is stored first, then validated: a blank or whitespace address records
                // an error, otherwise the error is cleared; there is no other format check.
                SetProperty(ref networkAddress, value);
                if (string.IsNullOrWhiteSpace(networkAddress))
                {
                    AddErrors(nameof(NetworkAddress), new List<string> { Resources.InvalidIPAddress });
                }
                else
                {
                    RemoveErrors(nameof(NetworkAddress));
                }
            }
        }

        public string Port
        {
            get => port;
            set
            {
                SetProperty(ref port, value);

                // uint.TryParse rejects signs and non-digits, so "-1" and "abc" fail; "0" and
                // "70000" fail the range check, while "8443" passes.
                if (!uint.TryParse(port, out uint port_int) || port_int <= 0 || port_int > 65535)
                {
                    AddErrors(nameof(Port), new List<string> { Resources.InvalidPort });
                }
                else
                {
                    RemoveErrors(nameof(Port));
                }
            }
        }

        public string UserName
        {
            get => userName;
            set => SetProperty(ref userName, value);
        }

        public SecureString Password
        {
            get => password;
            set => SetProperty(ref password, value);
        }
        #endregion Properties

        #region Public Methods

        public void RefreshView()
        {
            // Restores the form from the last submitted or supplied details; each setter re-runs
            // validation, and the password is always emptied.
            enableForm = true;
            NetworkAddress = loginDetails.NetworkAddress;
            Port = loginDetails.Port.ToString();
            UserName = loginDetails.UserName;
            Password = new SecureString();
            ConnectCommand.RaiseCanExecuteChanged();
        }

        #endregion Public Methods

        #region Private Methods

        private bool CanConnect()
        {
            // The command is enabled only while no connection attempt is in progress and no field
            // has a validation error.
            return enableForm && !HasErrors;
        }

        /// <summary>
        /// Results reach the UI only through Message, Category and LoginSucceeded. Any exception
        /// while building the client or manager, or from VerifyLogin, lands in the catch, which
        /// restores the form and disposes the manager if one was created.
        /// </summary>
        private async void Connect(VsgLoginDetail loginDetail)
        {
            // An exception from VerifyLogin is stored on the task instead of rethrown, and it then
            // surfaces from awaiting the task.
            var taskCompletionSource = new TaskCompletionSource<RcpCallResponse>();
            IVsgRcpManager rcpManager = null;
            RcpCallResponse response;
            try
            {
            logger.Info($"Connecting to VSG at {loginDetail.Protocol}://{loginDetail.UserName}@{loginDetail.NetworkAddress}:{loginDetail.Port}");
            IRcpClientProvider rcpClient = CreateRcpClient(loginDetail.Protocol, loginDetail.NetworkAddress, loginDetail.Port, loginDetail.UserName, loginDetail.Password);
            rcpManager = rcpProxyFactory.CreateVsgRcpManager(rcpClient);

            var task = taskCompletionSource.Task;
            var callback = new Action<RcpCallResponse>(taskCompletionSource.SetResult);

            await Task.Run((Action)delegate
            {
                try
                {
                    rcpManager.VerifyLogin(callback);
                }
                catch (Exception ex)
                {
                    taskCompletionSource.SetException(ex);
                }
            });

            response = await task;
            }
            catch (Exception ex)
            {
                logger.Error("Connection to VSG is failed.", ex);
                Message = Resources.ConnectionFailed;
                Category = CommonInfoCategory.Error;
                enableForm = true;
                ConnectCommand.RaiseCanExecuteChanged();
                rcpManager?.Dispose();
                return;
            }
            // On failure the manager is disposed here; on success it is handed to the
            // LoginSucceeded subscribers and not disposed.
            if (!response.IsSuccess)
            {
                // Verify whether VSG version is not supported and show message accordingly.
                if (response.Status == RcpStatusCode.InvalidVersion)
                {
                    // A Version payload lets the message show the gateway's version next to the
                    // supported one.
                    if (response.Payload is Version vsgVersion)
                    {
                        Message = string.Format(Resources.NotSupportedVsgWithVersion, vsgVersion, VsgRcpManager.SupportedVsgVersion);
                    }
                    else
                    {
                        Message = string.Format(Resources.NotSupportedVsgVersion, VsgRcpManager.SupportedVsgVersion);
                    }
                    Category = CommonInfoCategory.Warning;
                }
                else if (response.Status == RcpStatusCode.RegistrationFailed)
                {
                    // print error "Login failed, incorrect user name or password
                    Message = Resources.WrongCredential;
                    Category = CommonInfoCategory.Warning;
                }
                else
                {
                    Message = Resources.ConnectionFailed;
                    Category = CommonInfoCategory.Error;
                }

                logger.Error($"Connection to VSG is failed. Message: {Message}");
                enableForm = true;
                ConnectCommand.RaiseCanExecuteChanged();
                rcpManager.Dispose();
            }
            else
            {
                logger.Info("Connection to VSG is success ");
                LoginSucceeded?.Invoke(this, new LoginSuccessEventArgs(loginDetail, rcpManager));
            }
        }

        private void OnConnect()
        {
            // The form is disabled first so the command cannot start a second attempt; int.Parse
            // relies on CanConnect having blocked the command while Port had an error.
            enableForm = false;
            ConnectCommand.RaiseCanExecuteChanged();
            loginDetails = new VsgLoginDetail(networkAddress, int.Parse(port), userName, password);

            WaitCursor.ExecuteBusyCursor(() => Connect(loginDetails));
        }

        private IRcpClientProvider CreateRcpClient(string protocol, string ipAddress, int port, string username, SecureString password)
        {
            string passwordString = SecureStringToString(password);
            string url = (!string.IsNullOrEmpty(protocol) ? protocol + "://" : string.Empty) + Uri.EscapeDataString(username) + ":" + Uri.EscapeDataString(passwordString) + "@" + ipAddress + ":" + port.ToString();
            return rcpProxyFactory.CreateRcpClientProvider(url);
        }

        private static string SecureStringToString(SecureString value)
        {
            // Copies the secure string into an unmanaged BSTR, reads it into a managed string, and
            // frees the BSTR in finally even if the read throws.
            IntPtr valuePtr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(value);
            try
            {
                return System.Runtime.InteropServices.Marshal.PtrToStringBSTR(valuePtr);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeBSTR(valuePtr);
            }
        }
        #endregion Private Methods

        internal void SetLoginDetailAndConnect(VsgLoginDetail loginDetail)
        {
            // A null argument does nothing. The setters validate the fields, but Connect is called
            // directly, without the busy cursor and without disabling the form as OnConnect does,
            // and the Password property keeps its value.
            if (loginDetail != null)
            {
                NetworkAddress = loginDetail.NetworkAddress;
                Port = loginDetail.Port.ToString();
                UserName = loginDetail.UserName;
                loginDetails = loginDetail;
                Connect(loginDetail);
            }
        }

        internal void OnSelectedScanDevice(object sender, IDeviceData scanSelectedDevice)
        {
            // new Uri throws on a malformed URL; Uri.Port gives the scheme's default port when the
            // URL has none, e.g. 80 for http.
            Uri uriObj = new Uri(scanSelectedDevice.Url);
            NetworkAddress = uriObj.Host;
            Port = uriObj.Port.ToString();
        }
    }
}
