using System;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Service that allows the connection to a server.
    /// </summary>
    public interface IAuthenticationServiceClient : ISingleSiteClient
    {
        /// <summary>
        /// Gets the version of the server software.
        /// </summary>
        Version GetVersion();

        /// <summary>
        /// Authenticates the authentication token of the session and sends the user authentication result.
        /// </summary>
        /// <returns>
        /// The authentication result. In case of authentication error the return
        /// value is null.
        /// </returns>
        AuthenticationGroup GetAuthenticatedSessionGroup();

        /// <summary>
        /// Authenticates the authentication token of the session and sends the user authentication result.
        /// </summary>
        /// <param name="authenticationResult">
        /// The result of the authentication. The result contains information about a limit for
        /// certain features (i.e. currently connected viewers).
        /// </param>
        /// <returns>
        /// The authentication result. In case of authentication error the return
        /// value is null.
        /// </returns>
        AuthenticationGroup GetAuthenticatedSessionGroup(out AuthenticationResult authenticationResult);

        /// <summary>
        /// Authenticates the authentication token of the session and sends session information.
        /// </summary>
        /// <returns>
        /// The session information. In case of authentication error the returned session
        /// information is invalid.
        /// </returns>
        AuthenticatedSessionInfo GetAuthenticatedSessionInfo();

        /// <summary>
        /// Authenticates the authentication token of the session and sends session information.
        /// </summary>
        /// <param name="authenticationResult">
        /// The result of the authentication. The result contains information about a limit for
        /// certain features (i.e. currently connected viewers).
        /// </param>
        /// <returns>
        /// The session information. In case of authentication error the returned session
        /// information is invalid.
        /// </returns>
        AuthenticatedSessionInfo GetAuthenticatedSessionInfo(out AuthenticationResult authenticationResult);
    }
}
