using System;
using System.Threading.Tasks;

using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationTokenService;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Class for connecting to the AuthenticationTokenService deployed at a central server presenting VMS services.
    /// </summary>
    public class AuthenticationTokenServiceClient
        : SingleSiteClient<IAuthenticationTokenService, IAuthenticationTokenServiceClient>, IAuthenticationTokenServiceClient
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Stores available services and versions of the specific VMS server.</param>
        /// <param name="client">Proxy to the service.</param>
        public AuthenticationTokenServiceClient(
            ICentralServerProxyInfo parent,
            IClient<IAuthenticationTokenService> client)
            : base(parent, client)
        {
        }

        /// <summary>
        /// Returns null when the session is invalid or the call fails, and an empty string when the
        /// call succeeds but the service returns null, so callers can tell the two apart.
        /// </summary>
        public async Task<string> GetAccessTokenForManagementServerAsync(Guid managementServerId)
        {
            // Checked first so no call is tried over an invalid session.
            if (!Client.Session.IsSessionValid) { return null; }

            var (result, success) = await Client.Session.TryCallOperationAsync(async tokenService =>
                await tokenService.GetAccessTokenForManagementServerAsync(managementServerId), null);

            return success ? result ?? string.Empty : null;
        }
    }
}
