using System.Security;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Core;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Interface for the change password WCF client.
    /// </summary>
    public interface IChangePasswordClient
    {
        /// <summary>Checks if the change password operation available depending on other properties of the system context.</summary>
        /// <param name="serverProxy">Server proxy that the client uses to perform the operation.</param>
        /// <returns>True if the change password can be performed, otherwise false.</returns>
        bool IsChangePasswordOperationSupported(ICentralServerProxyInfo serverProxy);

        /// <summary>Changes the user password.</summary>
        /// <param name="userName">The user name.</param>
        /// <param name="oldPassword">The user old password.</param>
        /// <param name="newPassword">The user new password.</param>
        /// <returns>
        /// The result of the operation, which should be one of the following values: ChangedSuccessfully, IncorrectPassword, ReuseLimitationFail etc.
        /// </returns>
        ChangePasswordResult ChangePassword(string userName, SecureString oldPassword, SecureString newPassword);
    }
}
