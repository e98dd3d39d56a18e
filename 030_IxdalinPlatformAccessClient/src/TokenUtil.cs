/*
 * Gets an OAuth access token with the resource-owner password grant. It reads the authority's
 * discovery document to find the token endpoint, then sends the username, password and scope
 * there. It throws SecurityException if either step reports an error.
 */
using IdentityModel.Client;
using System;
using System.Net.Http;
using System.Security;
using System.Threading.Tasks;

namespace Ixdalin.Platform.Access.Client
{
    public static class TokenUtil
    {
        public static async Task<TokenResponse> RequestTokenAsync(
             Uri authorityUri,
            string username,
            string password,
            string scope)
        {

            // A new HttpClient is created for each call and disposed when the token is returned or
            // an exception escapes.
            using (var client = new HttpClient())
            {
                var request = new DiscoveryDocumentRequest { Address = authorityUri.AbsoluteUri };
                // Discovery has to succeed first, because the token request's address comes from
                // its TokenEndpoint.
                var discoveryDocumentResponse = await client.GetDiscoveryDocumentAsync(request).ConfigureAwait(continueOnCapturedContext: false);
                if (discoveryDocumentResponse.IsError)
                {
                    throw new SecurityException(discoveryDocumentResponse.Error, discoveryDocumentResponse.Exception);
                }

                var tokenRequest = new PasswordTokenRequest
                {
                    Address = discoveryDocumentResponse.TokenEndpoint,
                    ClientId = "<client-id>",
                    ClientSecret = null,
                    UserName = username,
                    Password = password,
                    Scope = scope
                };

                TokenResponse tokenResponse = await client.RequestPasswordTokenAsync(tokenRequest).ConfigureAwait(continueOnCapturedContext: false);
                if (tokenResponse.IsError)
                {
                    // The message carries only the HTTP status code of the failed token response.
                    throw new SecurityException(string.Format("Credential was not accepted by AMS API: {0}", tokenResponse.HttpStatusCode));
                }
                return tokenResponse;
            }
        }
    }

}
