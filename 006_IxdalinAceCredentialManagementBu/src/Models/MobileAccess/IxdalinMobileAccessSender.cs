/*
 * Talks to a remote mobile-access backend over HTTP to create and delete mobile card invites, read
 * invite statuses, manage installer invites and check that the backend answers. Each public
 * operation first reads the backend base URL from the ConfigurationSystems table, then calls
 * SendToBackend, which attaches a Bearer header and decodes the reply into a ResultModel. The
 * header comes from the current HTTP request if there is one; otherwise a password-grant token is
 * fetched from the identity server and kept in the memory cache. A 401 reply flagged
 * "invalid_token" drops the cached token and resends the request once with a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.Data;

using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;

using Newtonsoft.Json;
using Microsoft.Extensions.Primitives;
using IdentityModel.Client;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services;

using Microsoft.AspNetCore.Http;
using System.Collections.Concurrent;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess
{
    /// <summary>
    /// Every backend call goes through SendToBackend, so failures reach callers as failure
    /// ResultModels rather than exceptions.
    /// </summary>
    public class IxdalinMobileAccessSender : BaseService<IxdalinMobileAccessSender>, IMobileAccessSender
    {
        /// <summary>
        /// Supplies the OAuth scope used when requesting a password-grant token.
        /// </summary>
        private readonly MobileAccessConfig _mobileAccessConfig;
        /// <summary>
        /// Supplies the username and password for the password-grant token request.
        /// </summary>
        private readonly AceSDKConfig _aceSdkConfig;
        private readonly ILogger _logger;
        /// <summary>
        /// Supplies the identity server authority (used for discovery) and the client id.
        /// </summary>
        private readonly IdentityServerConfig _identityServer;
        /// <summary>
        /// Holds the fetched Bearer header under _authTokenCacheKey, so all calls reuse one token
        /// until it expires.
        /// </summary>
        private readonly IMemoryCache _cache;

        /// <summary>
        /// Marker in an invite link; everything after it is read as the Base64 JSON invite payload.
        /// </summary>
        const string urlInviteParam = "payload=";

        static string _authTokenCacheKey = "AuthTokenHeader";
        static string _authHeaderKey = "Authorization";
        static string _authHeaderScheme = "Bearer";

        /// <summary>
        /// Lets GetAuthorizationToken open a scope and resolve IHttpContextAccessor on each call,
        /// so the current request's headers are read.
        /// </summary>
        public IServiceScopeFactory ScopeFactory { get; }
        /// <summary>
        /// Both option sections are read once here; later configuration changes are not picked up
        /// by this instance.
        /// </summary>
        public IxdalinMobileAccessSender(ILogger<IxdalinMobileAccessSender> logger, CMContext dbContext, IOptions<SettingsConfig> config, IOptions<AceSDKConfig> aceSdkConfig, IMemoryCache memoryCache, IServiceScopeFactory scopeFactory)
            : base(logger, dbContext)
        {
            ScopeFactory = scopeFactory;
            _logger = logger;
            _mobileAccessConfig = config.Value.MobileAccess;
            _aceSdkConfig = aceSdkConfig.Value;
            _identityServer = config.Value.IdentityServer;

            _cache = memoryCache;
        }

        /// <summary>
        /// Gets an authorization header from the current request or from the cached Bearer token
        /// </summary>
        /// <returns>AuthenticationHeaderValue with bearer token</returns>
        private AuthenticationHeaderValue GetAuthenticationHeaderValue()
        {
            // Get the access token from an Authorization Header
            var authtoken = GetAuthorizationToken();

            // The raw header text, such as "Bearer abc", is parsed as it stands, so the incoming
            // request's scheme and token are passed on to the backend unchanged.
            if (!string.IsNullOrEmpty(authtoken) && AuthenticationHeaderValue.TryParse(authtoken, out AuthenticationHeaderValue authHeaderValue))
            {
                return authHeaderValue;
            }

            // Get the access token from cache
            if (_cache.TryGetValue(_authTokenCacheKey, out AuthenticationHeaderValue cachedAuthHeaderValue))
            {
                // A cached header is returned without any check against the server; expiry depends
                // only on the cache entry's lifetime.
                return cachedAuthHeaderValue;
            }

            // The discovery and token calls run synchronously through GetAwaiter().GetResult(), so
            // this method blocks the calling thread until the identity server answers.
            using (var identityHandler = new HttpClientHandler())
            using (var client = new HttpClient(identityHandler))
            {
                // Issuer-name checking is turned off, and the authority is checked with
                // AuthorityUrlValidationStrategy, so discovery succeeds when the issuer in the
                // document differs from the configured authority.
                var disco = client
                    .GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest
                    {
                        Address = _identityServer.authority,
                        Policy =
                        {
                            ValidateIssuerName = false,
                            AuthorityValidationStrategy = new AuthorityUrlValidationStrategy()
                        }
                    })
                    .GetAwaiter()
                    .GetResult();
                // A null return means SendToBackend sends its request with no Authorization
                // header.
                if (disco.IsError)
                {
                    _logger.LogWarning("Authentication through the Identity Server was unsuccessful. " + disco.Error);
                    return null;
                }

                // Password grant with the configured service account. The token endpoint comes
                // from the discovery document, not from configuration.
                var tokenResponse = client
                    .RequestPasswordTokenAsync(
                        new PasswordTokenRequest
                        {
                            Address = disco.TokenEndpoint,
                            ClientId = _identityServer.client_id,
                            UserName = _aceSdkConfig.Username,
                            Password = _aceSdkConfig.Password,
                            Scope = _mobileAccessConfig.Scope
                        })
                    .GetAwaiter().GetResult();

                // An empty token is treated as a failure even when the response reports no error,
                // so nothing unusable gets cached.
                if (tokenResponse.IsError || string.IsNullOrEmpty(tokenResponse.AccessToken))
                {
                    _logger.LogWarning("Authentication through get token was unsuccessful. " + tokenResponse.Error);
                    return null;
                }

                var accessToken = new AuthenticationHeaderValue(_authHeaderScheme, tokenResponse.AccessToken);

                // The cache entry lives for 98% of the token lifetime, so it is evicted a little
                // before the server rejects it. For ExpiresIn 3600 the entry expires after 3528
                // seconds, measured from DateTime.Now.
                _cache.Set(_authTokenCacheKey, accessToken, new MemoryCacheEntryOptions().SetAbsoluteExpiration(DateTime.Now.AddSeconds(tokenResponse.ExpiresIn * 0.98)));

                return accessToken;
            }
        }

        /// <summary>
        /// Returns the incoming request's Authorization header value, or an empty string when there
        /// is no HttpContext or no such header.
        /// </summary>
        private string GetAuthorizationToken()
        {
            using (var scope = ScopeFactory.CreateScope())
            {
                // Outside a request, for example in a background job, HttpContext is null and the
                // chain yields null headers.
                var headers = scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>()?.HttpContext?.Request.Headers;

                // A header with several values is turned into a single string, with the values
                // joined by commas.
                if (headers != null && headers.TryGetValue(_authHeaderKey, out StringValues authtoken))
                {
                    return authtoken;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the backend URL from the configuration row with group "general" and key
        /// "Ixdalin_BackendUrl". When no such row exists, BackendUrl is left unset.
        /// </summary>
        private async Task<IxdalinBackendConfig> GetMobileAccessOption()
        {
            var result = new IxdalinBackendConfig();

            // The query runs on the dbContext inherited from BaseService, so this needs a live
            // context for every operation that uses it.
            var data = await dbContext.ConfigurationSystems.FirstOrDefaultAsync(g => g.Group == "general" && "Ixdalin_BackendUrl" == g.Key);

            if (data != null)
            {
                result.BackendUrl = data.Value;
            }

            return result;
        }

        /// <summary>
        /// Returns true only when the header on the client has been replaced, which tells the
        /// caller to resend once.
        /// </summary>
        private bool CheckTokenExpiredAndGetNew(HttpClient client, HttpResponseMessage response)
        {
            // Only a 401 with a WWW-Authenticate parameter containing "invalid_token" counts as an
            // expired token. Other 401s return false and are passed on as the response.
            if (response.StatusCode == HttpStatusCode.Unauthorized && response.Headers.WwwAuthenticate.Any(a => a.Parameter != null && a.Parameter.Contains("invalid_token")))
            {
                _cache.Remove(_authTokenCacheKey);
                // Removing the cache entry first makes GetAuthenticationHeaderValue fetch a new
                // token, unless the current request carries its own Authorization header, which is
                // then taken again.
                client.DefaultRequestHeaders.Authorization = GetAuthenticationHeaderValue();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends the query as a JSON body to BackendUrl plus url and deserializes the reply as
        /// ResultModel&lt;TResult&gt;. Any exception, including a bad address, a refused connection
        /// or invalid JSON, becomes a failure result with MobileAccessGeneral.
        /// </summary>
        private async Task<ResultModel<TResult>> SendToBackend<TResult>(IxdalinBackendConfig config, object query, string url, HttpMethod methodType) where TResult : new()
        {
            try
            {
                using (var handler = new HttpClientHandler())
                using (var client = new HttpClient(handler))
                {
                    // A new client is built for each call, so the header is looked up on every
                    // request; the memory cache is what keeps this cheap.
                    client.DefaultRequestHeaders.Authorization = GetAuthenticationHeaderValue();

                    var regServerAddress = config.BackendUrl?.TrimEnd('/');
                    var request = new HttpRequestMessage(methodType, regServerAddress + url);
                    // A null query sends no body. An empty anonymous object, as EditInstaller
                    // uses, still sends the JSON body "{}".
                    if (query != null)
                    {
                        var content = new StringContent(JsonConvert.SerializeObject(query), Encoding.UTF8, "application/json");
                        request.Content = content;
                    }

                    var response = await client.SendAsync(request);
                    // At most one retry; a second 401 is not checked again and goes on to
                    // deserialization.
                    if (CheckTokenExpiredAndGetNew(client, response))
                    {
                        // A new HttpRequestMessage and a new content object are built, because
                        // HttpClient will not send the same request message twice.
                        request = new HttpRequestMessage(methodType, regServerAddress + url);
                        if (query != null)
                        {
                            var content = new StringContent(JsonConvert.SerializeObject(query), Encoding.UTF8, "application/json");
                            request.Content = content;
                        }

                        response = await client.SendAsync(request);
                    }

                    // The response body is decoded whatever the HTTP status, so error replies are
                    // read through their ResultModel fields.
                    var res = JsonConvert.DeserializeObject<ResultModel<TResult>>(await response.Content.ReadAsStringAsync());
                    // An empty body or a missing ResultCode is read as a backend that does not
                    // speak this protocol, and is reported as MobileAccessNotConfigured.
                    if (res == null || res.ResultCode == ResultCode.Undefined)
                    {
                        Logger.LogError($"Mobile backend not configured correctly. Response: {response}");
                        return ResultModel<TResult>.FailureModelResult(ErrorCode.MobileAccessNotConfigured);
                    }

                    return res;
                }
            }
            catch (HttpRequestException ex)
            {
                // A transport-level failure, such as no connection or a refused connection, lands
                // here.
                Logger.LogError(ex, $"No connection could be made because the target machine actively refused it");
                return ResultModel<TResult>.FailureModelResult(ErrorCode.MobileAccessGeneral, ex.Message);
            }
            catch (Exception ex)
            {
                // Covers invalid URIs (for example a null BackendUrl, which gives a relative
                // address), JSON errors and timeouts.
                Logger.LogError(ex, $"Send to mobile backend");
                return ResultModel<TResult>.FailureModelResult(ErrorCode.MobileAccessGeneral, ex.Message);
            }
        }

        /// <summary>
        /// Creates a cardholder invite for a physical card and returns the invite link from the
        /// backend.
        /// </summary>
        public async Task<ResultModel<string>> Create(CardInfo card, PersonAccessSenderShort person)
        {
            //{baseUrl}/api/Invite/CreateCardHolder?aceCardNumber=397777&aceCardCodeData=10000055&aceCardCodeData2=55
            var backendConfig = await GetMobileAccessOption();

            // The authorisation window goes in the PUT body, while the card number and both
            // code-data values go in the query string.
            var query = new
            {
                AuthFrom = person.AuthFrom,
                AuthUntil = person.AuthUntil
            };

            // The card values are placed in the URL without URL-encoding.
            var createResult = await SendToBackend<InviteIxdalinBackendResult>(backendConfig, query, $"/api/Invite/CreateCardholder?aceCardNumber={card.Number}&aceCardCodeData={card.CODEDATA}&aceCardCodeData2={card.CODEDATA2}",
                HttpMethod.Put);

            if (createResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't create moblie invite by Backend");
                return ResultModel<string>.FailureModelResult(createResult.ErrorCode, createResult.Errors);
            }

            // On success the Model from the backend is read directly, so a success reply without a
            // Model would throw here.
            var inviteLink = createResult.Model.InviteLink;
            return ResultModel<string>.SuccessModelResult(inviteLink, ErrorCode.Undefined);
        }

        /// <summary>
        /// Returns null when the marker is missing or the payload cannot be decoded; callers treat
        /// null as "no usable invite".
        /// </summary>
        private InviteTokenIxdalin ParseInvite(string mobileInvite)
        {
            // The marker is searched case-sensitively anywhere in the string, not only in the
            // query part.
            if (mobileInvite.IndexOf(urlInviteParam) == -1)
            {
                var logMessage = "The Invite does not contain the required parameter 'payload'";
                Logger.LogInformation(logMessage);
                return null;
            }

            InviteTokenIxdalin inviteToken = null;
            try
            {
                // Removes everything up to and including "payload=", so any later query parameters
                // would stay in the Base64 text and make decoding fail.
                var payload = mobileInvite.Remove(0, (mobileInvite.IndexOf(urlInviteParam) + urlInviteParam.Length));
                // The payload must be standard Base64 of UTF-8 JSON. URL-safe or percent-encoded
                // Base64 throws and is logged as an incorrect format.
                var decodePayload = Encoding.UTF8.GetString(Convert.FromBase64String(payload));

                inviteToken = JsonConvert.DeserializeObject<InviteTokenIxdalin>(decodePayload);
            }
            catch (Exception ex)
            {
                var logMessage = "Incorrect invitation format";
                Logger.LogError(ex, logMessage);
                return null;
            }

            return inviteToken;
        }

        /// <summary>
        /// Deletes on the backend the invite whose id is read from the invite link itself.
        /// </summary>
        public async Task<ResultModel> Delete(string mobileInvite)
        {
            var invite = ParseInvite(mobileInvite);
            // A payload that decodes but has no InviteID is rejected before any database or HTTP
            // call.
            if (invite == null || invite.InviteID == Guid.Empty)
            {
                var logMessage = "Incorrect invitation format. InviteID is empty";
                Logger.LogInformation(logMessage);

                return ResultModel.FailureResult(ErrorCode.Identify, logMessage);
            }

            var backendConfig = await GetMobileAccessOption();

            // The reply model is not used, so object is enough as the type argument.
            var deleteResult = await SendToBackend<object>(backendConfig, null, $"/api/Invite/{invite.InviteID}", HttpMethod.Delete);

            if (deleteResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't delete moblie invite from moblie backend");
                return ResultModel.FailureResult(deleteResult.ErrorCode, deleteResult.Errors);
            }

            return ResultModel.SuccessResult(ErrorCode.Undefined);
        }

        /// <summary>
        /// Fills InviteStatusID and ValidTo in place on the given cards and returns the same list.
        /// </summary>
        public async Task<ResultModel<List<MobileAccessStatus>>> GetMobileAccessStatus(List<MobileAccessStatus> mobileCards)
        {
            // An empty or null input returns an empty success without a backend call.
            if (mobileCards == null || mobileCards.Count == 0)
            {
                return ResultModel<List<MobileAccessStatus>>.SuccessModelResult(new List<MobileAccessStatus>(), ErrorCode.Undefined);
            }

            // Cards with no invite, or with an invite that cannot be parsed, are skipped and left
            // unchanged in the result.
            var invitations = new List<InviteTokenIxdalin>();
            foreach (var card in mobileCards)
            {
                var invite = card.MobileInvite == null ? null : ParseInvite(card.MobileInvite);
                if (invite != null)
                {
                    invitations.Add(invite);
                }
            }

            var backendConfig = await GetMobileAccessOption();

            // One POST carries every invite id. status 0 is sent as a filter; status 1 is used by
            // GetInstallers.
            var query = new
            {
                status = 0,
                inviteIdList = invitations.Select(v => v.InviteID).ToList()
            };

            var result = await SendToBackend<List<InviteIxdalinBackendResult>>(backendConfig, query, "/api/Invite", HttpMethod.Post);

            if (result.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't get moblie invite from moblie backend");
                return ResultModel<List<MobileAccessStatus>>.FailureModelResult(result.ErrorCode, result.Errors);
            }

            // Each invite is parsed again here, so the same cards skipped above are skipped again.
            foreach (var card in mobileCards)
            {
                var invite = card.MobileInvite == null ? null : ParseInvite(card.MobileInvite);
                if (invite != null)
                {
                    // Matches by InviteId. The reply order does not matter, and duplicate ids take
                    // the first match.
                    var status = result.Model.FirstOrDefault(v => v.InviteId == invite.InviteID);
                    if (status != null)
                    {
                        card.InviteStatusID = (int)status.InviteStatus;
                        card.ValidTo = status.ValidTo;
                    }
                    else
                    {
                        // An invite the backend does not return is marked Revoked, and its ValidTo
                        // is kept as it was.
                        card.InviteStatusID = (int)Enums.InviteStatusEnum.Revoked;
                    }
                }
            }

            return ResultModel<List<MobileAccessStatus>>.SuccessModelResult(mobileCards, ErrorCode.Undefined);
        }

        /// <summary>
        /// Builds a backend redirect URL for the given invite link; no HTTP call is made.
        /// </summary>
        public string RedirectLink(string inviteLink)
        {
            // Blocks on the database read, so this synchronous method waits for the config query.
            var backendConfig = GetMobileAccessOption().GetAwaiter().GetResult();

            // The whole invite link is URL-encoded into one path segment. With no configured URL,
            // this yields a relative path starting with "/api".
            var redirectLink = backendConfig.BackendUrl + "/api/general/redirect/" + WebUtility.UrlEncode(inviteLink);

            return redirectLink;
        }

        /// <summary>
        /// Tests a candidate address rather than the stored one, which lets an address be checked
        /// before it is saved.
        /// </summary>
        public async Task<bool> CheckAvailability(string regServerAddress)
        {
            try
            {
                //{baseUrl}/api/General/SystemInfo
                var result = await SendToBackend<SystemInfo>(new IxdalinBackendConfig { BackendUrl = regServerAddress.TrimEnd('/') }, null, "/api/General/SystemInfo", HttpMethod.Get);
                // Success means the backend replied with a ResultModel whose ResultCode is
                // Success; connection errors come back as failures from SendToBackend.
                if (result.ResultCode == ResultCode.Success)
                {
                    return true;
                }

                // Errors from the failure result are joined with ". " into a single log entry.
                Logger.LogInformation("CheckAvailability failed. The remote server returns errors: {Errors}", string.Join(". ", result.Errors.ToArray()));
            }
            catch (WebException ex)
            {
                Logger.LogError(ex, "The remote server has thrown an error status. Url [" + regServerAddress + "] is not valid.");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "The remote server has thrown an internal error");
            }

            return false;
        }

        /// <summary>
        /// Lists installer invites by posting the filter status 1 to the same endpoint
        /// GetMobileAccessStatus uses.
        /// </summary>
        public async Task<ResultModel<List<Installer>>> GetInstallers()
        {
            //POST
            // {baseUrl}/api/Invite

            var backendConfig = await GetMobileAccessOption();

            // No id list is sent, unlike GetMobileAccessStatus.
            var query = new
            {
                status = 1
            };

            var result = await SendToBackend<List<InviteIxdalinBackendResult>>(backendConfig, query, "/api/Invite", HttpMethod.Post);
            if (result.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't get list of installers from moblie backend");
                return ResultModel<List<Installer>>.FailureModelResult(result.ErrorCode, result.Errors);
            }

            var installers = new List<Installer>();
            // Each backend invite becomes an Installer, with the invite id as InstallerID.
            // IsInviteAccepted is true for any status other than New.
            foreach (var invite in result.Model)
            {
                var installer = new Installer
                {
                    LastName = invite.LastName,
                    CompanyName = invite.CompanyName,
                    Email = invite.Email,
                    FirstName = invite.FirstName,
                    InstallerID = invite.InviteId.ToString(),
                    PhoneNumber = invite.PhoneNumber,
                    Notes = invite.Notes,
                    IsInviteAccepted = invite.InviteStatus != InviteStatusEnum.New,
                    ValidTo = invite.ValidTo,
                    InviteStatusID = (int)invite.InviteStatus,
                    InviteLink = invite.InviteLink
                };

                installers.Add(installer);
            }

            return ResultModel<List<Installer>>.SuccessModelResult(installers, ErrorCode.Undefined);
        }

        /// <summary>
        /// The installer id is the invite id, so this removes the installer's invite on the
        /// backend.
        /// </summary>
        public async Task<ResultModel<string>> DeleteInstaller(string installerID)
        {
            //DELETE
            // {baseUrl}/api/Invite/{inviteId}

            var backendConfig = await GetMobileAccessOption();

            var result = await SendToBackend<object>(backendConfig, null, "/api/Invite/" + installerID, HttpMethod.Delete);
            if (result.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't delete installer from moblie backend");
                var resultDelete = ResultModel<string>.FailureModelResult(result.ErrorCode, result.Errors);
                // IsNotFound is carried over, so callers can tell a missing installer from other
                // failures.
                resultDelete.IsNotFound = result.IsNotFound;
                return resultDelete;
            }

            return ResultModel<string>.SuccessModelResult(installerID, ErrorCode.Undefined);
        }

        /// <summary>
        /// Fetches one invite by id and maps it to an Installer the same way GetInstallers does.
        /// </summary>
        public async Task<ResultModel<Installer>> GetInstaller(string installerID)
        {
            //GET
            // {baseUrl}/api/Invite/{inviteId}

            var backendConfig = await GetMobileAccessOption();

            var result = await SendToBackend<InviteIxdalinBackendResult>(backendConfig, null, "/api/Invite/" + installerID, HttpMethod.Get);
            if (result.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't get installer from moblie backend");
                var resultDelete = ResultModel<Installer>.FailureModelResult(result.ErrorCode, result.Errors);
                resultDelete.IsNotFound = result.IsNotFound;
                return resultDelete;
            }

            // IsInviteAccepted follows the same rule as the list mapping: any status other than
            // New.
            return ResultModel<Installer>.SuccessModelResult(
                new Installer
                {
                    LastName = result.Model.LastName,
                    CompanyName = result.Model.CompanyName,
                    Email = result.Model.Email,
                    FirstName = result.Model.FirstName,
                    InstallerID = result.Model.InviteId.ToString(),
                    PhoneNumber = result.Model.PhoneNumber,
                    Notes = result.Model.Notes,
                    IsInviteAccepted = result.Model.InviteStatus != Enums.InviteStatusEnum.New,
                    ValidTo = result.Model.ValidTo,
                    InviteStatusID = (int)result.Model.InviteStatus,
                    InviteLink = result.Model.InviteLink
                }, ErrorCode.Undefined);
        }

        /// <summary>
        /// Creates an installer invite when InstallerID is empty; otherwise edits the existing one.
        /// Either way the updated Installer from the backend is returned.
        /// </summary>
        public async Task<ResultModel<Installer>> EditInstaller(Installer model)
        {
            var backendConfig = await GetMobileAccessOption();

            ResultModel<InviteIxdalinBackendResult> result = null;

            // Every field is URL-encoded and sent in the query string, with an empty JSON body.
            var url = $"firstName={WebUtility.UrlEncode(model.FirstName)}&" +
                $"lastName={WebUtility.UrlEncode(model.LastName)}&" +
                $"companyName={WebUtility.UrlEncode(model.CompanyName)}&" +
                $"email={WebUtility.UrlEncode(model.Email)}&" +
                $"notes={WebUtility.UrlEncode(model.Notes)}&" +
                $"phoneNumber={WebUtility.UrlEncode(model.PhoneNumber)}";

            // For example, an empty InstallerID sends PUT
            // /api/Invite/CreateInstaller?firstName=... and "42" sends POST
            // /api/Invite/EditInstaller/42?...&inviteId=42.
            if (string.IsNullOrEmpty(model.InstallerID))
            {
                //{baseUrl}/api/Invite/CreateInstaller?firstName={firstName}&lastName={lastName}&companyName={companyName}&email={email}&notes={notes}&phoneNumber={phoneNumber}
                result = await SendToBackend<InviteIxdalinBackendResult>(backendConfig, new { }, "/api/Invite/CreateInstaller?" + url,
                    HttpMethod.Put);
            }
            else
            {
                // {baseUrl}/api/Invite/EditInstaller/{inviteId}?firstName={firstName}&lastName={lastName}&companyName={companyName}&email={email}&notes={notes}&phoneNumber={phoneNumber}&inviteId={inviteId}
                result = await SendToBackend<InviteIxdalinBackendResult>(backendConfig, new { }, $"/api/Invite/EditInstaller/{model.InstallerID}?{url}&inviteId={model.InstallerID}", HttpMethod.Post);
            }


            // Both branches share this failure path, so an edit failure is logged with the
            // creation message.
            if (result.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Couldn't create moblie invite for installer by Backend");
                return ResultModel<Installer>.FailureModelResult(result.ErrorCode, result.Errors);
            }

            return ResultModel<Installer>.SuccessModelResult(
                new Installer
                {
                    InstallerID = result.Model.InviteId.ToString(),
                    CompanyName = result.Model.CompanyName,
                    Email = result.Model.Email,
                    FirstName = result.Model.FirstName,
                    LastName = result.Model.LastName,
                    PhoneNumber = result.Model.PhoneNumber,
                    Notes = result.Model.Notes,
                    IsInviteAccepted = result.Model.InviteStatus != Enums.InviteStatusEnum.New,
                    InviteLink = result.Model.InviteLink,
                    ValidTo = result.Model.ValidTo,
                    InviteStatusID = (int)result.Model.InviteStatus
                }, ErrorCode.Undefined);
        }
        /// <summary>
        /// Returns the backend's system info, or a failure carrying no error messages when no
        /// backend URL is configured.
        /// </summary>
        public async Task<ResultModel<SystemInfo>> GetSystemInfoAsync()
        {
            //{baseUrl}/api/General/SystemInfo

            var backendConfig = await GetMobileAccessOption();
            // Checked here so that a missing URL never reaches SendToBackend, where it would cause
            // a URI exception.
            if (string.IsNullOrEmpty(backendConfig.BackendUrl))
            {
                // No ErrorCode is given, so the failure carries only an empty error list.
                return ResultModel<SystemInfo>.FailureModelResult(Array.Empty<string>());
            }

            var result = await SendToBackend<SystemInfo>(backendConfig, null, "/api/General/SystemInfo", HttpMethod.Get);

            return result;
        }
    }
}
