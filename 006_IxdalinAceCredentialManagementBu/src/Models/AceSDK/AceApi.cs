/*
 * Runs operations against an access engine on tasks started from a factory bound to its own
 * scheduler, and logs the engine in before use. The engine is built lazily by CreateAccessEngine,
 * which logs in as it is created. Later ExecuteAsync calls log in again when the existing engine
 * reports it is not logged. Login can refresh the password from a protected byte blob, gets an
 * access token from an identity server by password grant, and passes that token to the engine's
 * TokenLogin. Login failures raise AceSDKException, which ExecuteAsync turns into a failed result,
 * and a login error also replaces the lazy engine.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using IdentityModel.Client;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    public sealed class AceApi : IDisposable
    {
        /// <summary>
        /// Shared with Login and GetToken. Login overwrites its Password with the decrypted stored
        /// value, so the new password stays for all later logins.
        /// </summary>
        private readonly AceSDKConfig _options;
        /// <summary>
        /// Not readonly because ExecuteAsync swaps in a new Lazy after a login error, so the next
        /// access builds a fresh engine and logs it in.
        /// </summary>
        private Lazy<IAccessEngine> _accessEngine;
        private readonly StaTaskScheduler _scheduler;
        private readonly TaskFactory _taskFactory;
        private readonly IAceObjectBuilder _objectBuilder;
        private readonly ILogger _logger;
        private readonly IdentityServerConfig _identityServer;
        /// <summary>
        /// Supplies the protected password bytes. A null return keeps the configured password.
        /// </summary>
        private Func<byte[]> GetSettingValue;
        /// <summary>
        /// Only options is null-checked. No engine is created here, so constructing makes no
        /// network call and no login.
        /// </summary>
        public AceApi(IOptions<AceSDKConfig> options, ILogger logger, IdentityServerConfig identityServer, IAceObjectBuilder objectBuilder, Func<byte[]> getSettingValue)
        {
            if (options?.Value == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            _objectBuilder = objectBuilder;
            _options = options.Value;
            this.GetSettingValue = getSettingValue;
            _accessEngine = new Lazy<IAccessEngine>(CreateAccessEngine);
            _scheduler = new StaTaskScheduler();
            _taskFactory = new TaskFactory(_scheduler);
            _logger = logger;
            _identityServer = identityServer;
        }

        /// <summary>
        /// Queues operation on _taskFactory, so every engine call runs through _scheduler. The
        /// first call creates the engine through the Lazy, and that logs in. Later calls log in
        /// again only if the engine reports it is not logged. An AceSDKException from login or from
        /// operation becomes a TResult with ResultCode.Failed and the status as its single error.
        /// Other exceptions are not caught and fault the returned task.
        /// </summary>
        public Task<TResult> ExecuteAsync<TResult>(bool skipChange, Func<IAccessEngine, TResult> operation)
            where TResult : ResultModel, new()
        {
            if (operation == null)
            {
                throw new ArgumentNullException(nameof(operation));
            }

            return _taskFactory.StartNew(() =>
            {
                try
                {
                    // IsValueCreated is checked first so an engine that is not built yet is left
                    // to CreateAccessEngine, which logs in itself; this avoids a second login.
                    if (_accessEngine.IsValueCreated && !_accessEngine.Value.IsLogged())
                    {
                        Login(_accessEngine.Value);
                    }

                    // This check comes after the login step, so with skipChange true the engine is
                    // still created and logged in, but operation is never called and the caller
                    // gets a failed result carrying API_RC_INVALID_PARAMS.
                    if (skipChange)
                        throw new AceSDKException("User is in mode and shouldn't apply changes", API_RETURN_CODES_CS.API_RC_INVALID_PARAMS);

                    return operation(_accessEngine.Value);
                }
                catch (AceSDKException e)
                {
                    if (e.IsLoginError)
                    {
                        // A Lazy built from a factory caches an exception thrown by that factory.
                        // Without a new Lazy here, a failed first login would be rethrown on every
                        // later access instead of being retried.
                        _accessEngine = new Lazy<IAccessEngine>(CreateAccessEngine);
                    }

                    return new TResult
                    {
                        ResultCode = ResultCode.Failed,
                        Errors = new List<string>() { e.Status.ToString() }
                    };
                }
            });
        }

        /// <summary>
        /// Logout is tried only for an engine that was created and is logged, so disposing an
        /// instance that was never used makes no login.
        /// </summary>
        public void Dispose()
        {
            _scheduler.Dispose();

            if (_accessEngine.IsValueCreated)
            {
                if (_accessEngine.Value != null && _accessEngine.Value.IsLogged())
                {
                    _accessEngine.Value.Logout();
                }
            }
        }

        /// <summary>
        /// Factory for the Lazy. It logs any login error and rethrows it unchanged, so ExecuteAsync
        /// can still catch an AceSDKException.
        /// </summary>
        private IAccessEngine CreateAccessEngine()
        {
            var engine = _objectBuilder.GetAccessEngine();
            try
            {
                Login(engine);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
                throw;
            }
            return engine;
        }

        /// <summary>
        /// First tries to refresh the password from the protected store, then logs in with a token.
        /// It throws when no token is obtained or when the engine rejects the token.
        /// </summary>
        private void Login(IAccessEngine ace)
        {
            try
            {
                // Any failure while reading or decrypting is logged and swallowed, so login goes
                // on with the password already in _options.
                var bytes = this.GetSettingValue();
                if (bytes != null)
                {
                    // DPAPI with LocalMachine scope and no extra entropy, so the blob can only be
                    // decrypted on a machine where it was protected that way. The plain bytes are
                    // read as UTF-16 text.
                    byte[] unprotectedData = ProtectedData.Unprotect(
                              bytes,
                              null,
                              DataProtectionScope.LocalMachine);
                    _options.Password = System.Text.Encoding.Unicode.GetString(unprotectedData);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Could not access user protected store");
            }

            // Stays API_RC_NOT_SPECIFIED when GetToken returns null, and the check below then
            // turns it into a login exception.
            API_RETURN_CODES_CS loginResult = API_RETURN_CODES_CS.API_RC_NOT_SPECIFIED;

            TokenResponse token = GetToken(_options);
            if (token != null)
            {
                loginResult = ace.TokenLogin(token.AccessToken, _options.Host);
            }

            if (loginResult != API_RETURN_CODES_CS.API_RC_OK)
            {
                // The message includes the host and username but not the password.
                throw new AceSDKException($"[ACE SDK] Login failed. Status: {loginResult} | Host: {_options.Host} | UserName: {_options.Username}", loginResult, true);
            }
        }

        /// <summary>
        /// Blocks on both HTTP calls. It first reads the authority's discovery document with
        /// issuer-name validation turned off. It then requests a token by password grant, using the
        /// client ID and scope from _identityServer and the credentials from the parameter, which
        /// shadows the field of the same name. Either error is logged as a warning and returns null
        /// instead of throwing. A new handler and HttpClient are created and disposed on each call.
        /// </summary>
        private TokenResponse GetToken(AceSDKConfig _options)
        {
            using (var handler = new HttpClientHandler())
            {
                using (var httpClient = new HttpClient(handler))
                {

                    var discoveryDocument = httpClient.GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest
                    {
                        Address = _identityServer.authority,
                        Policy =
                        {
                            ValidateIssuerName = false,
                            AuthorityValidationStrategy = new AuthorityUrlValidationStrategy(),
                        }
                    }).GetAwaiter().GetResult();

                    if (discoveryDocument.IsError)
                    {
                        _logger.LogWarning("Authentication through the Identity Server was unsuccessful. " + discoveryDocument.Error);
                        return null;
                    }

                    var authTokenResponse = httpClient.RequestPasswordTokenAsync(new PasswordTokenRequest
                    {
                        Address = discoveryDocument.TokenEndpoint,
                        ClientId = _identityServer.client_id,
                        UserName = _options.Username,
                        Password = _options.Password,
                        Scope = _identityServer.scope
                    }).GetAwaiter().GetResult();

                    if (authTokenResponse.IsError)
                    {
                        _logger.LogWarning("Authentication through get token was unsuccessful. " + authTokenResponse.Error);
                        return null;
                    }
                    return authTokenResponse;
                }
            }
        }
    }
}
