using System;
using System.Linq;
using System.Net;
using System.Security;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService;
using Ixdalin.Vms.Shared.WebServices.Contracts.ChangePasswordService;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;
using IChangePasswordService = Ixdalin.Vms.Shared.WebServices.Contracts.ChangePasswordService.IChangePasswordService;
using log4net;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Communication class for a service for changing the password of a user at some VMS server.
    /// </summary>
    public class ChangePasswordClient :
        SingleSiteClient<IChangePasswordService, IChangePasswordClient>,
        IChangePasswordClient
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ChangePasswordClient));

        private readonly AuthApplicationType authApplicationType;

        public ChangePasswordClient(
            ICentralServerProxyInfo server,
            IClient<IChangePasswordService> communicationClient,
            AuthApplicationType authApplicationType) : base(server, communicationClient)
        {
            // Runs only after the base constructor has already received the server, so a null
            // server may fail there before reaching this check.
            if (server == null) throw new ArgumentNullException(nameof(server));
            this.authApplicationType = authApplicationType;
        }

        /// <summary>
        /// Checks if a VMS server supports the operation of changing the password of a user.
        /// </summary>
        /// <param name="serverProxy">The VMS server in which to perform a check.</param>
        /// <returns>true if the server supports the password change operation; otherwise false.</returns>
        public bool IsChangePasswordOperationSupported(ICentralServerProxyInfo serverProxy)
        {
            if (serverProxy == null) throw new ArgumentNullException(nameof(serverProxy));
            const string serviceName = "ChangePassword";
            const string requiredOperationName = "ValidateAndChangePasswordOfUser";
            var serverName = serverProxy.ServerName;
            // Only the first listed version is checked; no listed version means the service is
            // treated as unsupported.
            var version = serverProxy.GetServiceVersions(serviceName).FirstOrDefault();
            if (version == null)
            {
                Logger.Info($"The version of the {serviceName} service of server {serverName} is not available.");
                return false;
            }
            // Needs the named operation to exist in this service version; older servers would
            // reject the call.
            if (!MinVersion.IsMethodAvailable<IChangePasswordService>(requiredOperationName, version))
            {
                Logger.Info($"The {serviceName} service of server {serverName} is of version {version}; it does not support {requiredOperationName}.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Changes the password of the user of this object on the VMS server connected to this object.
        /// </summary>
        /// <param name="userName">The user name of whose password to change.</param>
        /// <param name="oldPassword">The user's current password.</param>
        /// <param name="newPassword">The new password that will replace the current password of the user.</param>
        /// <returns>
        /// A change password result value indicating success or the failure reason should the password change fail.
        /// </returns>
        public ChangePasswordResult ChangePassword(
            string userName,
            SecureString oldPassword,
            SecureString newPassword)
        {
            // Stays UnknownError when the call itself fails, so a transport error looks like the
            // server's -1 code.
            var result = ChangePasswordResult.UnknownError;
            // NetworkCredential is used only to turn each SecureString into a plain string for the
            // service call, which leaves the passwords as plain managed strings in memory.
            var credOld = new NetworkCredential(string.Empty, oldPassword);
            var credNew = new NetworkCredential(string.Empty, newPassword);
            int changePasswordResult;
            if (Client.Session.TryCallOperation(
                proxy => proxy.ValidateAndChangePasswordOfUser(authApplicationType, userName, credOld.Password, credNew.Password),
                out changePasswordResult))
            {
                result = ConvertToCoreChangePasswordResult(changePasswordResult);
            }

            return result;
        }

        /// <summary>
        /// Codes from the service run from -1 to 10 and map one by one; any other code is logged
        /// and becomes OtherError, so new server codes do not throw.
        /// </summary>
        private static ChangePasswordResult ConvertToCoreChangePasswordResult(int webSvcResult)
        {
            ChangePasswordResult rtnChangePasswordResult;
            switch (webSvcResult)
            {
                case -1: rtnChangePasswordResult = ChangePasswordResult.UnknownError; break;
                case 0: rtnChangePasswordResult = ChangePasswordResult.Success; break;
                case 3: rtnChangePasswordResult = ChangePasswordResult.UserNotFound; break;
                case 2: rtnChangePasswordResult = ChangePasswordResult.InvalidPassword; break;
                case 1: rtnChangePasswordResult = ChangePasswordResult.ExpiredPassword; break;
                case 10: rtnChangePasswordResult = ChangePasswordResult.PasswordTooLong; break;
                case 4: rtnChangePasswordResult = ChangePasswordResult.LastPassword; break;
                case 5: rtnChangePasswordResult = ChangePasswordResult.OtherError; break;
                case 6: rtnChangePasswordResult = ChangePasswordResult.PasswordTooShort; break;
                case 7: rtnChangePasswordResult = ChangePasswordResult.PasswordLocked; break;                
                case 8: rtnChangePasswordResult = ChangePasswordResult.PasswordRecentlyUsed; break;
                case 9: rtnChangePasswordResult = ChangePasswordResult.PasswordTooSimple; break;                   
                default:
                    rtnChangePasswordResult = ChangePasswordResult.OtherError;
                    Logger.ErrorFormat("Unknown input value {0} is mapped to ChangePasswordResult.OtherError.", webSvcResult);
                    break;
            }
            return rtnChangePasswordResult;
        }
    }
}
