using System;
using System.Threading.Tasks;
using Microsoft.Rest;

namespace Ixdalin.Platform.Access.Client
{
    /// <summary>
    /// Signs in at the AMS (its address is also the token authority) and creates a client that
    /// sends the access token as bearer token.
    /// </summary>
    public class ClientFactory : IClientFactory
    {
        /// <summary>
        /// The scope the access token is requested for.
        /// </summary>
        public const string AmsApiScope = "AmsAPI";

        public async Task<IAmsClient> CreateAccessClientAsync(Uri networkUri, string user, string password)
        {
            var token = await TokenUtil.RequestTokenAsync(networkUri, user, password, AmsApiScope).ConfigureAwait(false);
            return new AmsClient(networkUri, new TokenCredentials(token.AccessToken));
        }
    }
}
