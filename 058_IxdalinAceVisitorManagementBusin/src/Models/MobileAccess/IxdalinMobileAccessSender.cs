/*
 * Manages mobile-access invites for cards and installers on a remote backend over HTTP: it creates
 * them, reads their status, edits them and deletes them. Each public operation reads the backend
 * base address from the ConfigurationSystems table through GetMobileAccessOption, then calls
 * SendToBackend. SendToBackend builds a fresh HttpClient, attaches a bearer header from
 * GetAuthenticationHeaderValue and sends the query as JSON. It retries once when the backend
 * rejects the token as invalid, then deserializes a ResultModel. The header comes from the current
 * request's Authorization header if there is one, otherwise from a memory-cache entry, otherwise
 * from a password-grant token fetched from the identity server. Backend results are mapped onto
 * the caller's Installer and MobileAccessStatus models.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using IdentityModel.Client;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    /// <summary>
    /// dbContext and Logger are used below but not declared here, so they come from BaseService,
    /// which the constructor feeds with the logger and VMContext.
    /// </summary>
    public class IxdalinMobileAccessSender : BaseService<IxdalinMobileAccessSender>, IMobileAccessSender
    {
        private readonly MobileAccessConfig _mobileAccessConfig;
        private readonly AceSDKConfig _aceSdkConfig;
        private readonly ILogger _logger;
        private readonly IdentityServerConfig _identityServer;
        /// <summary>
        /// Memory-cache key for the fetched bearer header. CheckTokenExpiredAndGetNew removes this
        /// entry to force a new token fetch.
        /// </summary>
        private static string _authTokenCacheKey = "AuthTokenHeader";
        private static string _authHeaderKey = "Authorization";
        private static string _authHeaderScheme = "Bearer";
        private readonly IMemoryCache _cache;
        /// <summary>
        /// GetAuthorizationToken creates a scope from this factory on every call to resolve
        /// IHttpContextAccessor.
        /// </summary>
        public IServiceScopeFactory ScopeFactory { get; }
        /// <summary>
        /// SettingsConfig supplies both the MobileAccess section (token scope) and the
        /// IdentityServer section (authority, client id). AceSDKConfig supplies the username and
        /// password used for the password grant.
        /// </summary>
        public IxdalinMobileAccessSender(ILogger<IxdalinMobileAccessSender> logger, VMContext dbContext, IOptions<SettingsConfig> config, IOptions<AceSDKConfig> aceSdkConfig, IMemoryCache memoryCache, IServiceScopeFactory scopeFactory) : base(logger, dbContext)
        {
            ScopeFactory = scopeFactory;
            _logger = logger;
            _mobileAccessConfig = config.Value.MobileAccess;
            _aceSdkConfig = aceSdkConfig.Value;
            _identityServer = config.Value.IdentityServer;
            _cache = memoryCache;
        }
        /// <summary>
        /// Marker ParseInvite searches for in an invite link; everything after its first occurrence
        /// is treated as the Base64 payload.
        /// </summary>
        const string urlInviteParam = "payload=";
        /// <summary>
        /// Returns the header to send, or null when the token fetch fails; a null header means the
        /// request goes out without Authorization. The lookup order is: the incoming request's
        /// header, then the cache, then a new token from the identity server.
        /// </summary>
        private AuthenticationHeaderValue GetAuthenticationHeaderValue()
        {
            var apiKeyKeyValue = GetAuthorizationToken();
            // A forwarded value such as "Bearer abc" parses into scheme Bearer and parameter abc.
            // Because the incoming header wins, the cached service token is used only when there
            // is no HTTP request context or the request lacks the header.
            if (!String.IsNullOrEmpty(apiKeyKeyValue) && AuthenticationHeaderValue.TryParse(apiKeyKeyValue, out AuthenticationHeaderValue headerValue))
            {
                return headerValue;
            }
            if (_cache.TryGetValue(_authTokenCacheKey, out AuthenticationHeaderValue e))
            {
                return e;
            }
            // This method is synchronous, so the discovery and token calls below block on
            // GetResult until the identity server answers.
            using (var handler = new HttpClientHandler())
            using (var client = new HttpClient(handler))
            {
                // With issuer name validation off and URL-based authority validation, the
                // discovery document is accepted even if its issuer string does not match the
                // configured authority exactly.
                var discoveryDocumentRequest = new DiscoveryDocumentRequest()
                {
                    Address = _identityServer.authority,
                    Policy =
                {
                    ValidateIssuerName = false,
                    AuthorityValidationStrategy = new AuthorityUrlValidationStrategy()
                }
                };
                var discoveryDocumentResponse = client.GetDiscoveryDocumentAsync(discoveryDocumentRequest).GetAwaiter().GetResult();
                // A discovery failure is only logged and yields null; nothing is cached, so the
                // next call tries again.
                if (discoveryDocumentResponse.IsError)
                {
                    _logger.LogWarning("Authentication through the Identity Server was unsuccessful. " + discoveryDocumentResponse.Error);
                    return null;
                }
                // Resource-owner password grant using the AceSDK credentials and the scope from
                // the mobile access settings.
                var passwordTokenRequest = new PasswordTokenRequest()
                {
                    Address = discoveryDocumentResponse.TokenEndpoint,
                    ClientId = _identityServer.client_id,
                    UserName = _aceSdkConfig.Username,
                    Password = _aceSdkConfig.Password,
                    Scope = _mobileAccessConfig.Scope
                };
                var tokenResponse = client.RequestPasswordTokenAsync(passwordTokenRequest).GetAwaiter().GetResult();
                if (tokenResponse.IsError || string.IsNullOrEmpty(tokenResponse.AccessToken))
                {
                    _logger.LogWarning("Authentication through get token was unsuccessful. " + tokenResponse.Error);
                    return null;
                }
                headerValue = new AuthenticationHeaderValue(_authHeaderScheme, tokenResponse.AccessToken);
                // The cache entry expires at 98% of the token lifetime. For ExpiresIn = 3600 s it
                // lives 3528 s and is dropped about 72 s before the token itself expires, which
                // avoids sending a nearly expired token.
                var cacheEntryOptions = new MemoryCacheEntryOptions().SetAbsoluteExpiration(DateTime.Now.AddSeconds(tokenResponse.ExpiresIn * 0.98));
                _cache.Set(_authTokenCacheKey, headerValue, cacheEntryOptions);
                return headerValue;
            }
        }
        /// <summary>
        /// Returns the raw Authorization header of the current HTTP request. It returns an empty
        /// string when there is no HttpContext (for example when running outside a request) or when
        /// the header is absent.
        /// </summary>
        private string GetAuthorizationToken()
        {
            using (var scope = ScopeFactory.CreateScope())
            {
                var headers = scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>()?.HttpContext?.Request.Headers;
                if (headers != null && headers.TryGetValue(_authHeaderKey, out var value))
                {
                    return value;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Yields a config whose BackendUrl stays null unless a general/Ixdalin_BackendUrl row
        /// exists and some Ixdalin_BackendConnectionEnabled row has Value "1". Disabling the
        /// connection therefore looks the same as having no URL at all.
        /// </summary>
        private async Task<IxdalinBackendConfig> GetMobileAccessOption()
        {
            var result = new IxdalinBackendConfig();
            //get urls from db
            var backendUrlConfig = await dbContext.ConfigurationSystems
                .Where(g => g.Group == "general" && g.Key == "Ixdalin_BackendUrl"
                    && dbContext.ConfigurationSystems.FirstOrDefault(c => c.Key == "Ixdalin_BackendConnectionEnabled" && c.Value == "1") != null)
                .FirstOrDefaultAsync();
            // When BackendUrl stays null, SendToBackend builds only a relative address such as
            // "/api/Invite". Sending that fails and ends in its general catch as
            // MobileAccessBackendUnavailable; GetSystemInfoAsync checks for this case before
            // sending.
            if (backendUrlConfig != null)
            {
                result.BackendUrl = backendUrlConfig.Value;

            }
            return result;
        }
        /// <summary>
        /// Returns true only when the reply is 401, a WWW-Authenticate challenge parameter mentions
        /// invalid_token, and a different header could be put on the client. The caller then
        /// repeats the request once.
        /// </summary>
        private bool CheckTokenExpiredAndGetNew(HttpClient client, HttpResponseMessage response)
        {
            if (response.StatusCode == HttpStatusCode.Unauthorized && response.Headers.WwwAuthenticate.Any(a => a.Parameter != null && a.Parameter.Contains("invalid_token")))
            {
                //update the header with a new one
                _cache.Remove(_authTokenCacheKey);
                var headerValue = GetAuthenticationHeaderValue();
                // When the caller's own Authorization header is present,
                // GetAuthenticationHeaderValue returns that same value again, so no retry is made
                // with an identical token. When the token fetch yields null twice, Equals(null,
                // null) is true and the retry is skipped as well.
                if (Equals(headerValue, client.DefaultRequestHeaders.Authorization))
                {
                    return false;
                }
                client.DefaultRequestHeaders.Authorization = headerValue;
                return true;
            }
            return false;
        }
        /// <summary>
        /// The outcome is decided by the JSON body, not by the HTTP status code. A body with a real
        /// ResultCode is returned as is, and Errors, ErrorCode and IsNotFound pass through to the
        /// public methods.
        /// </summary>
        private async Task<ResultModel<TResult>> SendToBackend<TResult>(IxdalinBackendConfig config, object query, string url, HttpMethod methodType) where TResult : new()
        {
            try
            {
                using (var handler = new HttpClientHandler())
                using (var client = new HttpClient(handler))
                {
                    // May be null if authentication failed; the request is then sent anonymously
                    // and may come back as a 401 handled below.
                    client.DefaultRequestHeaders.Authorization = GetAuthenticationHeaderValue();
                    String regServerAddress = config.BackendUrl?.TrimEnd('/');
                    var httpRequest = new HttpRequestMessage(methodType, regServerAddress + url);
                    // A null query sends no body at all. The EditInstaller calls pass new { },
                    // which serializes to "{}".
                    if (query != null)
                    {
                        var jsonContent = new StringContent(JsonConvert.SerializeObject(query), Encoding.UTF8, "application/json");
                        httpRequest.Content = jsonContent;
                    }
                    var response = await client.SendAsync(httpRequest);
                    //if token not found get token and repeat
                    if (CheckTokenExpiredAndGetNew(client, response))
                    {
                        // An HttpRequestMessage can be sent only once, so the retry must rebuild
                        // both the message and its JSON content.
                        httpRequest = new HttpRequestMessage(methodType, regServerAddress + url);
                        if (query != null)
                        {
                            var jsonContent = new StringContent(JsonConvert.SerializeObject(query), Encoding.UTF8, "application/json");
                            httpRequest.Content = jsonContent;
                        }
                        response = await client.SendAsync(httpRequest);
                    }

                    // An empty body deserializes to null and is reported as a misconfigured
                    // backend. A non-JSON body throws and falls into the general catch.
                    var responseObject = JsonConvert.DeserializeObject<ResultModel<TResult>>(await response.Content.ReadAsStringAsync());
                    if (responseObject == null || responseObject.ResultCode == ResultCode.None)
                    {
                        Logger.LogError($"Mobile backend not configured correctly. Response: {response}");
                        return ResultModel<TResult>.FailureModelResult(ErrorCode.MobileBackendNotConfigured);
                    }
                    return responseObject;
                }
            }
            catch (HttpRequestException httpEx)
            {
                // Connection-level failures, such as a refused or unresolvable host, arrive here.
                // The exception message is returned as the error detail.
                Logger.LogError(httpEx, "No connection could be made because the target machine actively refused it");
                return ResultModel<TResult>.FailureModelResult(ErrorCode.MobileAccessBackendUnavailable, httpEx.Message);
            }
            catch (Exception ex)
            {
                // Anything else lands here, including timeouts, malformed JSON and invalid
                // addresses, with the same MobileAccessBackendUnavailable code.
                Logger.LogError(ex, "Send to mobile backend");
                return ResultModel<TResult>.FailureModelResult(ErrorCode.MobileAccessBackendUnavailable, ex.Message);
            }
        }
        /// <summary>
        /// Creates a cardholder invite on the backend. The card's validity window goes in the body
        /// as l and m, and the card number and code data go in the query string. On success it
        /// returns the backend's InviteLink.
        /// </summary>
        public async Task<ResultModel<string>> Create(CardInfo card, Data.Models.Visitor visitor)
        {
            IxdalinBackendConfig config = await GetMobileAccessOption();
            ResultModel<InviteIxdalinBackendResult> ixdalinResult = await SendToBackend<InviteIxdalinBackendResult>(config, new { l = card.AuthFrom, m = card.AuthUntil },
            $"/api/Invite/CreateCardholder?aceCardNumber={card.Number}&aceCardCodeData={card.CODEDATA}&aceCardCodeData2={card.CODEDATA2}", HttpMethod.Put);
            if (ixdalinResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't create moblie invite by Backend");
                // The backend's own error code and messages are passed through unchanged.
                return ResultModel<string>.FailureModelResult(ixdalinResult.ErrorCode, ixdalinResult.Errors);
            }
            return ResultModel<string>.SuccessModelResult(ixdalinResult.Model.InviteLink);
        }
        /// <summary>
        /// Extracts the invite token from a link of the form "...?payload=&lt;base64&gt;": it takes
        /// the text after the first "payload=", Base64-decodes it, reads it as UTF-8 and
        /// deserializes the JSON. Any trailing text such as "&amp;x=1" becomes part of the payload
        /// and makes decoding fail. Every failure returns null rather than throwing.
        /// </summary>
        private InviteTokenIxdalin ParseInvite(string mobileInvite)
        {
            if (mobileInvite.IndexOf(urlInviteParam) == -1)
            {
                var m = "The Invite does not contain the required parameter 'payload'";
                Logger.LogInformation(m);
                return null;
            }
            InviteTokenIxdalin content = null;
            try
            {
                var payloadPart = mobileInvite.Remove(0, mobileInvite.IndexOf(urlInviteParam) + urlInviteParam.Length);
                content = JsonConvert.DeserializeObject<InviteTokenIxdalin>(Encoding.UTF8.GetString(Convert.FromBase64String(payloadPart)));
            }
            catch (Exception ex)
            {
                const string msg = "Incorrect invitation format";
                Logger.LogError(ex, msg);
                return null;
            }
            return content;
        }
        /// <summary>
        /// Deletes a card invite by the InviteID inside its payload. A link that does not parse, or
        /// one carrying an empty Guid, is rejected as GeneralException before any backend call.
        /// </summary>
        public async Task<ResultModel> Delete(string mobileInvite)
        {
            var invite = ParseInvite(mobileInvite);
            if (invite == null || invite.InviteID == Guid.Empty)
            {
                var m = "Incorrect invitation format. InviteID is empty";
                Logger.LogInformation(m);
                return ResultModel.FailureResult(ErrorCode.GeneralException, m);
            }
            IxdalinBackendConfig config = await GetMobileAccessOption();
            var ixdalinResult = await SendToBackend<object>(config, null, $"/api/Invite/{invite.InviteID}", HttpMethod.Delete);
            if (ixdalinResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't delete moblie invite from moblie backend");
                return ResultModel.FailureResult(ixdalinResult.ErrorCode, ixdalinResult.Errors);
            }
            return ResultModel.SuccessResult(ErrorCode.NoError);
        }
        /// <summary>
        /// Refreshes the status of each card's invite with a single backend query. The list is
        /// modified in place and returned, and an empty or null list returns an empty success
        /// without contacting the backend.
        /// </summary>
        public async Task<ResultModel<List<MobileAccessStatus>>> GetMobileAccessStatus(List<MobileAccessStatus> mobileCards)
        {
            if (mobileCards == null || mobileCards.Count == 0)
            {
                return ResultModel<List<MobileAccessStatus>>.SuccessModelResult(new List<MobileAccessStatus>());
            }
            List<InviteTokenIxdalin> invitations = new List<InviteTokenIxdalin>();
            // Cards whose MobileInvite is null or unparseable are left out of the query and keep
            // their current values in the second pass.
            foreach (var card in mobileCards)
            {
                var invite = card.MobileInvite != null ? ParseInvite(card.MobileInvite) : null;
                if (invite != null)
                {
                    invitations.Add(invite);
                }
            }
            IxdalinBackendConfig config = await GetMobileAccessOption();
            // InviteType 0 asks for card invites filtered by the given IDs. When no invite parsed,
            // the ID list is empty but the request is still sent.
            var ixdalinResult = await SendToBackend<List<InviteIxdalinBackendResult>>(config, new { InviteType = 0, l = invitations.Select(v => v.InviteID).ToList() }, $"/api/Invite", HttpMethod.Post);
            if (ixdalinResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't get moblie invite from moblie backend");
                return ResultModel<List<MobileAccessStatus>>.FailureModelResult(ixdalinResult.ErrorCode, ixdalinResult.Errors);
            }
            foreach (var card in mobileCards)
            {
                // Each invite is parsed a second time here instead of reusing the list above. The
                // match is by InviteID, so duplicates in the input all receive the same backend
                // entry.
                var invite = card.MobileInvite != null ? ParseInvite(card.MobileInvite) : null;
                if (invite != null)
                {
                    var inviteIxdalin = ixdalinResult.Model.FirstOrDefault(v => v.InviteId == invite.InviteID);
                    if (inviteIxdalin != null)
                    {
                        card.InviteStatusID = (int)inviteIxdalin.InviteStatus;
                        card.ValidTo = inviteIxdalin.ValidTo;
                    }
                    else
                    {
                        // A parsed invite missing from the backend reply is treated as deleted,
                        // and its ValidTo is left unchanged.
                        card.InviteStatusID = (int)Enums.InviteStatusEnum.Deleted;
                    }
                }
            }
            return ResultModel<List<MobileAccessStatus>>.SuccessModelResult(mobileCards);
        }
        /// <summary>
        /// Builds the backend redirect URL, blocking synchronously on the database lookup. The
        /// invite link is URL-encoded into one path segment, so "a/b?c" becomes "a%2Fb%3Fc". With
        /// no configured URL, the result begins at "/api/...".
        /// </summary>
        public string RedirectLink(string inviteLink)
        {
            return $"{GetMobileAccessOption().GetAwaiter().GetResult().BackendUrl}/api/general/redirect/{System.Net.WebUtility.UrlEncode(inviteLink)}";
        }
        /// <summary>
        /// Probes a supplied address instead of the stored one. It returns true only when
        /// SystemInfo answers with Success, and every failure path returns false.
        /// </summary>
        public async Task<bool> CheckAvailability(string regServerAddress)
        {
            try
            {
                // A null regServerAddress throws NullReferenceException at TrimEnd, which the
                // general catch turns into false.
                var cardInfoResult = await SendToBackend<SystemInfo>(new IxdalinBackendConfig() { BackendUrl = regServerAddress.TrimEnd('/') }, null, $"/api/General/SystemInfo", HttpMethod.Get);
                if (cardInfoResult.ResultCode == ResultCode.Success)
                {
                    return true;
                }
                // Backend errors are joined with ". " into one log line.
                Logger.LogInformation($"CheckAvailability failed. The remote server returns errors: {String.Join(". ", cardInfoResult.Errors.ToArray())}");
                return false;
            }
            catch (WebException webEx)
            {
                Logger.LogError(webEx, $"The remote server has thrown an error status. Url [{regServerAddress}] is not valid.");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, $"The remote server has thrown an internal error");
            }
            return false;
        }
        /// <summary>
        /// InviteType 1 without an ID list asks the backend for all installer invites. Each one is
        /// mapped to an Installer, and IsInviteAccepted is true for every status except New.
        /// </summary>
        public async Task<ResultModel<List<Installer>>> GetInstallers()
        {
            IxdalinBackendConfig config = await GetMobileAccessOption();
            var ixdalinResult = await SendToBackend<List<InviteIxdalinBackendResult>>(config, new { InviteType = 1 }, $"/api/Invite", HttpMethod.Post);
            if (ixdalinResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't get list of installers from moblie backend");
                return ResultModel<List<Installer>>.FailureModelResult(ixdalinResult.ErrorCode, ixdalinResult.Errors);
            }
            List<Installer> installers = new List<Installer>();
            foreach (var item in ixdalinResult.Model)
            {
                Installer installer = new Installer()
                {
                    LastName = item.LastName,
                    CompanyName = item.CompanyName,
                    Email = item.Email,
                    FirstName = item.FirstName,
                    InstallerID = item.InviteId.ToString(),
                    PhoneNumber = item.PhoneNumber,
                    Notes = item.Notes,
                    IsInviteAccepted = item.InviteStatus != Enums.InviteStatusEnum.New,
                    ValidTo = item.ValidTo,
                    InviteStatusID = (int)item.InviteStatus,
                    InviteLink = item.InviteLink,
                };
                installers.Add(installer);
            }
            return ResultModel<List<Installer>>.SuccessModelResult(installers);
        }
        /// <summary>
        /// The installer ID goes straight into the path. IsNotFound is copied from the backend
        /// result so callers can tell a missing installer apart from other failures.
        /// </summary>
        public async Task<ResultModel<string>> DeleteInstaller(string installerID)
        {
            IxdalinBackendConfig config = await GetMobileAccessOption();
            var ixdalinResult = await SendToBackend<object>(config, null, $"/api/Invite/{installerID}", HttpMethod.Delete);
            if (ixdalinResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't delete installer from moblie backend");
                var m = ResultModel<string>.FailureModelResult(ixdalinResult.ErrorCode, ixdalinResult.Errors);
                m.IsNotFound = ixdalinResult.IsNotFound;
                return m;
            }
            return ResultModel<string>.SuccessModelResult(installerID, ErrorCode.NoError);
        }
        /// <summary>
        /// Fetches one installer invite and maps it the same way GetInstallers does, including
        /// passing through IsNotFound.
        /// </summary>
        public async Task<ResultModel<Installer>> GetInstaller(string installerID)
        {
            IxdalinBackendConfig config = await GetMobileAccessOption();
            var ixdalinResult = await SendToBackend<InviteIxdalinBackendResult>(config, null, $"/api/Invite/{installerID}", HttpMethod.Get);
            if (ixdalinResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't get installer from moblie backend");
                var m = ResultModel<Installer>.FailureModelResult(ixdalinResult.ErrorCode, ixdalinResult.Errors);
                m.IsNotFound = ixdalinResult.IsNotFound;
                return m;
            }
            return ResultModel<Installer>.SuccessModelResult(new Installer()
            {
                LastName = ixdalinResult.Model.LastName,
                CompanyName = ixdalinResult.Model.CompanyName,
                Email = ixdalinResult.Model.Email,
                FirstName = ixdalinResult.Model.FirstName,
                InstallerID = ixdalinResult.Model.InviteId.ToString(),
                PhoneNumber = ixdalinResult.Model.PhoneNumber,
                Notes = ixdalinResult.Model.Notes,
                IsInviteAccepted = ixdalinResult.Model.InviteStatus != Enums.InviteStatusEnum.New,
                ValidTo = ixdalinResult.Model.ValidTo,
                InviteStatusID = (int)ixdalinResult.Model.InviteStatus,
                InviteLink = ixdalinResult.Model.InviteLink,
            });
        }
        /// <summary>
        /// An empty InstallerID creates a new installer invite with a PUT, while a non-empty one
        /// edits the existing invite with a POST. In both cases the fields travel as URL-encoded
        /// query parameters and the returned invite is mapped back to an Installer.
        /// </summary>
        public async Task<ResultModel<Installer>> EditInstaller(Installer model)
        {
            IxdalinBackendConfig config = await GetMobileAccessOption();
            ResultModel<InviteIxdalinBackendResult> ixdalinResult = null;
            // WebUtility.UrlEncode returns null for a null field, which interpolates as empty, so
            // a missing Notes value is sent as "notes=&" rather than being omitted.
            string queryParam = $"firstName={System.Net.WebUtility.UrlEncode(model.FirstName)}&" +
                $"lastName={System.Net.WebUtility.UrlEncode(model.LastName)}&" +
                $"companyName={System.Net.WebUtility.UrlEncode(model.CompanyName)}&" +
                $"email={System.Net.WebUtility.UrlEncode(model.Email)}&" +
                $"notes={System.Net.WebUtility.UrlEncode(model.Notes)}&" +
                $"phoneNumber={System.Net.WebUtility.UrlEncode(model.PhoneNumber)}";
            if (String.IsNullOrEmpty(model.InstallerID))
            {
                ixdalinResult = await SendToBackend<InviteIxdalinBackendResult>(config, new { }, $"/api/Invite/CreateInstaller?{queryParam}", HttpMethod.Put);
            }
            else
            {
                // The installer ID is sent both as a path segment and as the inviteId query
                // parameter.
                ixdalinResult = await SendToBackend<InviteIxdalinBackendResult>(config, new { }, $"/api/Invite/EditInstaller/{model.InstallerID}?{queryParam}&inviteId={model.InstallerID}", HttpMethod.Post);

            }
            if (ixdalinResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't create moblie invite for installer by Backend");
                return ResultModel<Installer>.FailureModelResult(ixdalinResult.ErrorCode, ixdalinResult.Errors);
            }
            return ResultModel<Installer>.SuccessModelResult(new Installer
            {
                InstallerID = ixdalinResult.Model.InviteId.ToString(),
                CompanyName = ixdalinResult.Model.CompanyName,
                Email = ixdalinResult.Model.Email,
                FirstName = ixdalinResult.Model.FirstName,
                LastName = ixdalinResult.Model.LastName,
                PhoneNumber = ixdalinResult.Model.PhoneNumber,
                Notes = ixdalinResult.Model.Notes,
                IsInviteAccepted = ixdalinResult.Model.InviteStatus != Enums.InviteStatusEnum.New ? true : false,
                InviteLink = ixdalinResult.Model.InviteLink,
                ValidTo = ixdalinResult.Model.ValidTo,
                InviteStatusID = (int)ixdalinResult.Model.InviteStatus,
            });
        }
        /// <summary>
        /// Returns a bare failure without any network call when the backend URL is missing or the
        /// connection flag is off. Otherwise it asks the backend for its SystemInfo.
        /// </summary>
        public async Task<ResultModel<SystemInfo>> GetSystemInfoAsync()
        {
            IxdalinBackendConfig config = await GetMobileAccessOption();
            if (string.IsNullOrEmpty(config.BackendUrl))
            {
                return ResultModel<SystemInfo>.FailureModelResult();
            }
            return await SendToBackend<SystemInfo>(config, null, $"/api/General/SystemInfo", HttpMethod.Get);
        }
    }
}
