/*
 * Runs operations against an access engine from the object builder and logs the engine in with a
 * token from an OpenID identity server. Every call goes through one scheduler-bound task factory.
 * ExecuteAsync is the entry point: it makes sure the engine exists and is logged in, runs the
 * caller's delegate, and turns any AceSDKException into a failed result. The engine sits in a Lazy
 * whose factory logs in, and that Lazy is rebuilt after a login error. Login first restores the
 * password from machine-protected bytes, then exchanges username and password for an access token
 * used for the engine's token login.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Text;
using System.Security.Cryptography;
using System;
using IdentityModel.Client;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{
    public sealed class AceApi : IDisposable
    {
        private readonly AceSDKConfig _options;
        private readonly StaTaskScheduler _scheduler;
        private readonly TaskFactory _taskFactory;
        private readonly IACEObjectBuilder _objectBuilder;
        private readonly ILogger _logger;
        private readonly IdentityServerConfig _identityServer;

        /// <summary>
        /// Not readonly: ExecuteAsync swaps in a new Lazy after a login error, so the next access
        /// creates and logs in a fresh engine.
        /// </summary>
        private Lazy<IAccessEngine> _accessEngine;
        /// <summary>
        /// Supplies the protected password bytes that Login reads on every login; a null result
        /// keeps the configured password.
        /// </summary>
        private readonly Func<byte[]> GetSettingValue;

        public AceApi(
            IOptions<AceSDKConfig> options,
            ILogger logger,
            IdentityServerConfig identityServer,
            IACEObjectBuilder objectBuilder,
            Func<byte[]> getSettingValue)
        {
            if (options?.Value == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            _objectBuilder = objectBuilder;
            _options = options.Value;
            GetSettingValue = getSettingValue;
            // Nothing connects in the constructor; the engine is created and logged in on the
            // first Value access.
            _accessEngine = new Lazy<IAccessEngine>(CreateAccessEngine);

            _scheduler = new StaTaskScheduler();
            // Every operation is started on this factory, so engine calls run on the tasks of
            // _scheduler rather than on the default scheduler.
            _taskFactory = new TaskFactory(_scheduler);

            _logger = logger;

            _identityServer = identityServer;
        }

        /// <summary>
        /// TResult needs a parameterless constructor so a failure result can be built without
        /// knowing the concrete type. Exceptions other than AceSDKException are not caught here and
        /// fault the returned task.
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
                    // Only an engine that already exists is logged in again; when none exists yet,
                    // reading Value below runs CreateAccessEngine, which logs in itself.
                    if (_accessEngine.IsValueCreated && !_accessEngine.Value.IsLogged())
                    {
                        Login(_accessEngine.Value);
                    }

                    // This throw is caught by the handler below, so with skipChange true the
                    // operation never runs and the caller gets a Failure result carrying the
                    // status name.
                    if (skipChange)
                    {
                        throw new AceSDKException("User is in mode and shouldn't apply changes", API_RETURN_CODES_CS.eOutOfMemory);
                    }
                    return operation(_accessEngine.Value);
                }
                catch (AceSDKException ex)
                {
                    if (ex.IsLoginError)
                    {
                        // Needed because a Lazy built from a factory caches an exception thrown by
                        // that factory and would rethrow it on every later access.
                        _accessEngine = new Lazy<IAccessEngine>(CreateAccessEngine);
                    }

                    // Errors holds the enum name of the status, not the exception message.
                    return new TResult
                    {
                        ResultCode = ResultCode.Failure,
                        Errors = new List<string> { ex.Status.ToString() }
                    };
                }
            });
        }

        public void Dispose()
        {
            _scheduler.Dispose();
            if (_accessEngine.IsValueCreated && _accessEngine.Value != null && _accessEngine.Value.IsLogged())
            {
                _accessEngine.Value.Logout();
            }
        }

        /// <summary>
        /// Logs and rethrows any login failure; the exception then reaches ExecuteAsync through the
        /// Lazy's Value access.
        /// </summary>
        private IAccessEngine CreateAccessEngine()
        {
            IAccessEngine accessEngine = _objectBuilder.GetAccessEngine();
            try
            {
                Login(accessEngine);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
                throw;
            }
            return accessEngine;
        }

        private void Login(IAccessEngine ace)
        {
            try
            {
                // Decrypts with the machine-wide DPAPI scope and decodes the bytes as UTF-16,
                // replacing the shared options password that GetToken sends. Any failure here is
                // only logged, and login goes on with whatever password is already set.
                byte[] value = GetSettingValue.Invoke();
                if (value != null)
                {
                    byte[] unprotectedPwd = ProtectedData.Unprotect(value, null, DataProtectionScope.LocalMachine);
                    _options.Password = Encoding.Unicode.GetString(unprotectedPwd);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Could not access user protected store");
            }

            API_RETURN_CODES_CS status;

            // Preset so that a missing token ends in a login failure with this status and
            // TokenLogin is never called.
            status = API_RETURN_CODES_CS.eDeviceNotFound;

            var token = GetToken(_options);
            if (token != null)
            {
                status = ace.TokenLogin(token.AccessToken, _options.Host);
            }

            if (status != API_RETURN_CODES_CS.eOK)
            {
                throw new AceSDKException($"[ACE SDK] Login failed. Status: {status} | Host: {_options.Host} | UserName: {_options.Username}", status, true);
            }
        }
        /// <summary>
        /// Resolves the token endpoint from the authority's discovery document, with issuer-name
        /// checks off, then requests a token with the resource owner password grant, blocking on
        /// both calls. Returns null after a warning log when either step reports an error. The
        /// parameter hides the field, but Login passes that same object.
        /// </summary>
        private TokenResponse GetToken(AceSDKConfig _options)
        {
            using var handler = new HttpClientHandler();
            using var client = new HttpClient(handler);

            // discover endpoints from metadata
            var disco = client.GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest
            {
                Address = this._identityServer.authority,
                Policy =
                {
                    ValidateIssuerName = false,
                    AuthorityValidationStrategy = new AuthorityUrlValidationStrategy()
                }
            }).GetAwaiter().GetResult();

            if (disco.IsError)
            {
                _logger.LogWarning("Authentication through the Identity Server was unsuccessful. " + disco.Error);
                return null;
            }
            var payload = new PasswordTokenRequest
            {
                Address = disco.TokenEndpoint,

                ClientId = this._identityServer.client_id,
                UserName = _options.Username,
                Password = _options.Password,
                Scope = this._identityServer.scope
            };
            var response = client.RequestPasswordTokenAsync(payload).GetAwaiter().GetResult(); ;

            if (response.IsError)
            {
                _logger.LogWarning("Authentication through get token was unsuccessful. " + response.Error);
                return null;
            }
            
            return response;
        }
    }
}
