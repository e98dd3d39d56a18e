/*
 * Exchanges a reference token for an access token at an authority's token endpoint and caches the
 * result in memory. ExchangeTokenAsync builds a key from the token and scope and returns a cached
 * result while its access token is unexpired. Otherwise it calls RequestTokenAsync, which fetches
 * the discovery document, posts the token request and stamps an expiry time. The cache belongs to
 * the instance, so a cached result is reused only if the same TokenExchanger handles later calls.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using System.Security;
using System.Threading.Tasks;
using Ixdalin.Ace.Core.Authentication;
using IdentityModel.Client;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.Hosting.Authentication
{
    public class TokenExchanger : ITokenExchanger
    {
        private readonly ILogger<TokenExchanger> _logger;
        /// <summary>
        /// Keyed by reference token plus scope; entries are only added or overwritten, never
        /// removed.
        /// </summary>
        private readonly ConcurrentDictionary<string, TokenExchangeResult> _cachedTokens = new ConcurrentDictionary<string, TokenExchangeResult>();

        /// <summary>
        /// Exchanges a reference token for tokens.
        /// </summary>
        public TokenExchanger(ILogger<TokenExchanger> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Exchange a reference token for an access token.
        /// If a cached token from a previous exchange exists and is still valid,
        /// return that token instead of requesting a new one.
        /// </summary>
        /// <returns>Response of exchanging a reference token for tokens</returns>
        public async Task<TokenExchangeResult> ExchangeTokenAsync(
            string referenceToken, 
            ReferenceTokenExchangeOptions options)
        {
            if (string.IsNullOrEmpty(referenceToken))
                throw new ArgumentNullException(nameof(referenceToken));
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            // Scope is part of the key, so one token exchanged for different scopes is cached
            // separately; token abc with no scope gives the key abc;no-scope.
            var cacheKey = referenceToken + ";" + (options.Scope ?? "no-scope");

            var response = GetCachedToken(cacheKey);
            // A cached result is reused only strictly before its expiry time; at or after that
            // time a new exchange is made.
            if (response != null && DateTimeOffset.UtcNow < response.AccessTokenExpiryTime)
            {
                return response;
            }

            response = await RequestTokenAsync(referenceToken, options).ConfigureAwait(false);
            // The indexer adds or replaces, so an expired entry is overwritten with the fresh
            // result.
            _cachedTokens[cacheKey] = response;
            return response;
        }

        private TokenExchangeResult GetCachedToken(string scope)
        {
            TokenExchangeResult cachedToken;
            if (!_cachedTokens.TryGetValue(scope, out cachedToken)) return null;

            return cachedToken;
        }

        private async Task<TokenExchangeResult> RequestTokenAsync(
            string referenceToken, 
            ReferenceTokenExchangeOptions options)
        {
            // A caller-supplied HttpClient is used as is; otherwise one is created here and
            // disposed in the finally block.
            var client = options.HttpClient ?? new HttpClient();

            try
            {
                // new Uri throws UriFormatException for a malformed AuthorityUrl; AbsoluteUri
                // gives the normalized address used for discovery.
                var tokenClientAddress = new Uri(options.AuthorityUrl).AbsoluteUri;
                var disco = await client.GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest
                {
                    Address = tokenClientAddress
                }).ConfigureAwait(false);

                // A discovery failure surfaces as a SecurityException carrying the library's error
                // text and any inner exception.
                if (disco.IsError)
                {
                    throw new System.Security.SecurityException(disco.Error, disco.Exception);
                }

                // The endpoint comes from discovery, and the reference token and scope are sent as
                // the token and scope parameters under the configured grant type.
                var response = await client.RequestTokenAsync(new TokenRequest
                {
                    Address = disco.TokenEndpoint,
                    ClientId = options.ClientId,
                    ClientSecret = options.ClientSecret,
                    GrantType = options.GrantType,
                    Parameters =
                    {
                        {"scope", options.Scope},
                        {"token", referenceToken}
                    }
                }).ConfigureAwait(false);

                // The status code appears in the message only when an HTTP response was received,
                // so transport failures get the plain message.
                if (response.IsError)
                {
                    throw new SecurityException(
                        response.HttpResponse != null
                            ? $"Credential was not accepted: {response.HttpStatusCode}"
                            : "Credential was not accepted");
                }

                _logger.LogInformation("Token exchanged successfully");

                // Expiry is counted from when the response is handled: an ExpiresIn of 3600 gives
                // one hour from now, the value the cache check in ExchangeTokenAsync compares
                // against.
                return new TokenExchangeResult
                {
                    ReferenceToken = referenceToken,
                    AccessToken = response.AccessToken,
                    AccessTokenExpiryTime = DateTimeOffset.UtcNow.AddSeconds(response.ExpiresIn),
                };
            }
            finally
            {
                // Only a client created above is disposed; a supplied one remains the caller's to
                // manage.
                if (options.HttpClient == null)
                    client.Dispose();
            }
        }
    }
}
