/*
 * Handles mobile-access invites and installer records through two HTTP services: a token library
 * at the configured Backend base address, and a registration server at a database-configured
 * address that is called with Basic authentication. Each public operation first loads its settings
 * from the database through GetMobileAccessOption. It then calls SendToLibrary, SendToBackend or
 * both; these POST a JSON body or send a GET, and wrap the deserialized reply in a ResultModel.
 * Creating a visitor or an installer requests tokens first, then registers the user under the
 * returned Regid, then packs tokens and settings into a Base64 JSON deep link. Delete, status and
 * redirect return their input, or success, without any request.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    public class YPTOKEYMobileAccessSender : Services.BaseService<YPTOKEYMobileAccessSender>, IMobileAccessSender
    {
        /// <summary>
        /// Marker for an invite that has not been accepted. It is written as the user's state on
        /// create and compared with the state field on read.
        /// </summary>
        public const string NotAcceptedInvite = "pending";
        /// <summary>
        /// Settings section read once in the constructor; only its Backend base address is used, by
        /// SendToLibrary.
        /// </summary>
        private MobileAccessConfig mobileAccessConfig;
        /// <summary>
        /// Decrypts the stored password and server password in GetMobileAccessOption.
        /// </summary>
        protected ICryptographyService _cryptographyService;

        public YPTOKEYMobileAccessSender(ICryptographyService cryptographyService, IOptions<SettingsConfig> config, ILogger<YPTOKEYMobileAccessSender> logger, VMContext dbContext) : base(logger, dbContext)
        {
            mobileAccessConfig = config.Value.MobileAccess;
            _cryptographyService = cryptographyService;
        }

        /// <summary>
        /// Calls the token library at the Backend base address: a non-null query is serialized to
        /// JSON and POSTed, and a null query sends a GET. The HTTP status is not inspected, so any
        /// body is deserialized into TResult and returned as success. An empty body therefore gives
        /// a success with a null Model, which callers check. Only thrown exceptions, such as
        /// network or JSON errors, become a failure carrying the exception message.
        /// </summary>
        private async Task<ResultModel<TResult>> SendToLibrary<TResult>(YPTOKEYBackendConfig config, 
            object query, string url)
            where TResult : new()
        {
            try
            {
                using (var handler = new HttpClientHandler())
                using (var client = new HttpClient(handler))
                {
                    // Trailing slashes are trimmed because every url passed in starts with one: a
                    // base of "B/" plus "/newinvite" becomes "B/newinvite" rather than
                    // "B//newinvite".
                    var baseAddress = mobileAccessConfig.Backend?.TrimEnd('/');
                    HttpResponseMessage resultRequest;
                    if (query != null)
                    {
                        var jsonQuery = JsonConvert.SerializeObject(query);
                        var content = new StringContent(jsonQuery, Encoding.UTF8, "application/json");
                        resultRequest = await client.PostAsync(baseAddress + url, content);
                    }
                    else
                    {
                        resultRequest = await client.GetAsync(baseAddress + url);
                    }
                    var restResult = await resultRequest.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<TResult>(restResult);
                    return ResultModel<TResult>.SuccessModelResult(result, ErrorCode.NoError);
                }
            }
            catch (Exception ex)
            {
                return ResultModel<TResult>.FailureModelResult(ex.Message);
            }
        }
        
        /// <summary>
        /// Calls the registration server at config.RegServerAddress with HTTP Basic authentication
        /// built from Account and Serverpass; Password goes only to the library. Like
        /// SendToLibrary, it POSTs a JSON body when query is non-null, otherwise GETs, and does not
        /// check the HTTP status. Failures are split by exception type, so callers can tell an
        /// unreachable server (ConnectionRefused) from other errors (GeneralException).
        /// </summary>
        private async Task<ResultModel<TResult>> SendToBackend<TResult>(YPTOKEYBackendConfig config, 
            object query, string url)
            where TResult : new()
        {
            try
            {
                // Example: Account "a" and Serverpass "b" give "a:b", which Base64-encodes to
                // "YTpi".
                string plainAuth = $"{config.Account}:{config.Serverpass}";
                var authToken = Convert.ToBase64String(Encoding.UTF8.GetBytes(plainAuth));
                using (var handler = new HttpClientHandler())
                using (var client = new HttpClient(handler))
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authToken);
                    HttpResponseMessage resultRequest;
                    if (query != null)
                    {
                        var jsonQuery = JsonConvert.SerializeObject(query);
                        var content = new StringContent(jsonQuery, Encoding.UTF8, "application/json");
                        // RegServerAddress is concatenated as stored; it is not trimmed here the
                        // way the library base address is.
                        resultRequest = await client.PostAsync(config.RegServerAddress + url, content);
                    }
                    else
                    {
                        resultRequest = await client.GetAsync(config.RegServerAddress + url);
                    }
                    var restResult = await resultRequest.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<TResult>(restResult);
                    return ResultModel<TResult>.SuccessModelResult(result, ErrorCode.NoError);
                }
            }
            catch (HttpRequestException ex)
            {
                Logger.LogError(ex, "No connection could be made because the target machine actively refused it");
                return ResultModel<TResult>.FailureModelResult(ErrorCode.ConnectionRefused, ex.Message);
            }
            catch (Exception ex)
            {
                return ResultModel<TResult>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Issues a visitor invite in three steps: it requests user and delegator tokens from the
        /// library, registers the visitor on the registration server as a pending user keyed by the
        /// returned Regid, and returns a user-role deep link. The order matters because the user
        /// record's id comes from the token reply. A failure at either remote step returns that
        /// step's error code and messages, and no link is built.
        /// </summary>
        public async Task<ResultModel<string>> Create(CardInfo card, Visitor visitor)
        {
            var settingsConfig = await GetMobileAccessOption();

            var inviteTokensResult = await SendToLibrary<InviteTokenYPTOKEY>(settingsConfig, new 
            { 
                password = settingsConfig.Password,
                name = settingsConfig.Account,
                contractAddr = settingsConfig.OrgSmartContractAddr,
                delegateTo = settingsConfig.DelegatorAddress,
                bcid = settingsConfig.BcId,
                isinstbranchdel = false,
            },
            "/newinvite");
            
            if (inviteTokensResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("[Yptokey] Couldn't create invite token by Node.js wrapper");
                return ResultModel<string>.FailureModelResult(inviteTokensResult.ErrorCode, inviteTokensResult.Errors);
            }
            
            // A successful transport can still carry an empty or error reply, so all three values
            // are required before continuing: Regid becomes the user id and the two tokens go into
            // the link.
            if (inviteTokensResult.Model == null || string.IsNullOrEmpty(inviteTokensResult.Model.DelegatorToken)
                || string.IsNullOrEmpty(inviteTokensResult.Model.Regid) || string.IsNullOrEmpty(inviteTokensResult.Model.UserToken))
            {
                // The library's own Err text is preferred; only when it is null is a message built
                // that lists the three token values.
                var errorMessage = inviteTokensResult.Model?.Err ?? $"Error get invite token. DelegatorToken: {inviteTokensResult.Model?.DelegatorToken} | Regid: {inviteTokensResult.Model?.Regid} | UserToken: {inviteTokensResult.Model?.UserToken}";
                Logger.LogError("[Yptokey] " + errorMessage);
                return ResultModel<string>.FailureModelResult(inviteTokensResult.ErrorCode, errorMessage);
            }
            
            // state is set to the pending marker, which GetInstallers and GetInstaller later read
            // back as an unaccepted invite; the visitor's Email is sent under the field name
            // address.
            var userInfo = new { state = NotAcceptedInvite, id = inviteTokensResult.Model.Regid, f_name = visitor.FirstName, 
                l_name = visitor.LastName, address = visitor.Email, company = visitor.CompanyName };

            var userInfoResult = await SendToBackend<SimpleYPTOKEYBackendResult>(settingsConfig, userInfo, "/api/users/create");
            // Only the transport result is checked here; unlike update and delete, a non-empty
            // Result in the reply is not required.
            if (userInfoResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("[Yptokey] Couldn't createUser by Yptokey Backend");
                return ResultModel<string>.FailureModelResult(userInfoResult.ErrorCode, userInfoResult.Errors);
            }
            
            // The library reply carries only tokens and Regid, so the configured addresses,
            // company and BcId are copied in before the link is built.
            inviteTokensResult.Model.DelegatorAddress = settingsConfig.DelegatorAddress;
            inviteTokensResult.Model.OrgSmartContractAddr = settingsConfig.OrgSmartContractAddr;
            inviteTokensResult.Model.CompanyName = settingsConfig.CompanyName;
            inviteTokensResult.Model.RegServerAddress = settingsConfig.RegServerAddress;
            inviteTokensResult.Model.BcId = settingsConfig.BcId;
            return ResultModel<string>.SuccessModelResult(CreateMobileLink(inviteTokensResult.Model, false));
        }

        /// <summary>
        /// Builds a deep link: nine fields are serialized to JSON, the UTF-8 bytes are
        /// Base64-encoded, and the result follows "payload=" after a scheme chosen by isAdmin.
        /// isAdmin also sets role to "admin" or "user". Unset token fields are serialized as JSON
        /// null, which happens for links rebuilt from stored users, where only Regid and settings
        /// are known.
        /// </summary>
        private string CreateMobileLink(InviteTokenYPTOKEY tokens, bool isAdmin)
        {
            var invite = new { company = tokens.CompanyName, role = isAdmin ? "admin" : "user", regserveraddress = tokens.RegServerAddress, bcid = tokens.BcId, regid = tokens.Regid, usertoken = tokens.UserToken, delegatortoken = tokens.DelegatorToken, delegatoraddress = tokens.DelegatorAddress, contractaddress = tokens.OrgSmartContractAddr };
            var plainTextBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(invite));
            var companyLink = (isAdmin ? "boschmai://bsch/?" : "boschmac://bsch/?") + $"payload={Convert.ToBase64String(plainTextBytes)}";
            return companyLink;
        }

        /// <summary>
        /// Reads the backend settings from the database on every call, so changed settings apply to
        /// the next operation. Only rows in group "general" whose key is in the helper's option
        /// list are read. Keys with no row leave their property null, and if a key appears in
        /// several rows, the last row read wins.
        /// </summary>
        private async Task<YPTOKEYBackendConfig> GetMobileAccessOption()
        {
            var result = new YPTOKEYBackendConfig();

            var dbList = await dbContext.ConfigurationSystems
                .Where(g => g.Group == "general" && ConfigurationHelper.YptokeyMobileAccessOptions.Contains(g.Key))
                .ToListAsync();

            foreach (var option in dbList)
            {
                switch (option.Key)
                {
                    case "Yptokey_Account": result.Account = option.Value; break;
                    // Both passwords are stored encrypted and are decrypted here; Password goes to
                    // the token library and Serverpass into the registration server's Basic
                    // authentication.
                    case "Yptokey_Password": result.Password = _cryptographyService.DecryptPassword(option.Value); break;
                    case "Yptokey_ServerPassword": result.Serverpass = _cryptographyService.DecryptPassword(option.Value); break;
                    case "Yptokey_CompanyName": result.CompanyName = option.Value; break;
                    case "Yptokey_RegServerAddress": result.RegServerAddress = option.Value; break;
                    // The row keyed Yptokey_SDKbackend fills BcId.
                    case "Yptokey_SDKbackend": result.BcId = option.Value; break;
                    case "Yptokey_DelegatorAddress": result.DelegatorAddress = option.Value; break;
                    case "Yptokey_OrgSmartContractAddress": result.OrgSmartContractAddr = option.Value; break;
                    // Reached only for keys in the helper's option list that this switch does not
                    // handle; the warning includes the stored value.
                    default: this.Logger.LogWarning($"Mobile access key = {option.Key} value = {option.Value} is not found!"); break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the invite link unchanged, with no lookup or request.
        /// </summary>
        public string RedirectLink(string inviteLink)
        {
            return inviteLink;
        }

        /// <summary>
        /// Nothing is revoked remotely; the method always reports success.
        /// </summary>
        public Task<ResultModel> Delete(string mobileInvite)
        {
            return Task.FromResult(ResultModel.SuccessResult(ErrorCode.NoError));
        }

        /// <summary>
        /// Returns the given list as is, without querying any status.
        /// </summary>
        public Task<ResultModel<List<MobileAccessStatus>>> GetMobileAccessStatus(List<MobileAccessStatus> mobileCards)
        {
            return Task.FromResult(ResultModel<List<MobileAccessStatus>>.SuccessModelResult(mobileCards));
        }

        /// <summary>
        /// Probes whether a registration server answers at the given address by POSTing an empty
        /// request to its user-creation path. A reply with 401 Unauthorized still counts as
        /// reachable, as does any status from 100 to 399. Server errors and connection failures
        /// return false. A null address throws inside the try, is caught, and also returns false.
        /// </summary>
        public async Task<bool> CheckAvailability(string regServerAddress)
        {
            try
            {
                // Trailing slashes are trimmed, so "S/" and "S" both probe "S/api/users/create".
                var request = WebRequest.Create(regServerAddress.TrimEnd('/') + "/api/users/create") as HttpWebRequest;
                request.Method = "POST";
                using (var response = await request.GetResponseAsync() as HttpWebResponse)
                {
                    var code = (int)response.StatusCode;
                    // Example: 200 or 302 returns true, 401 returns true and 503 returns false;
                    // any other code falls through to the final false.
                    if ((code >= 100 && code < 400) || code == (int)System.Net.HttpStatusCode.Unauthorized)
                        return true;
                    if (code >= 500 && code <= 510)
                    {
                        Logger.LogInformation("The remote server has thrown an internal error. Url is not valid");
                        return false;
                    }
                }
            }
            catch (WebException webex)
            {
                // HttpWebRequest raises error statuses as a WebException with ProtocolError, and a
                // 401 there still returns true. Other protocol errors fall through to false
                // without logging. Non-protocol failures, such as name resolution or a refused
                // connection, are logged at Debug level.
                if (webex.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = webex.Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                        return true;
                }
                else
                {
                    this.Logger.Log(LogLevel.Debug, webex, $"The remote server has thrown an error status. Url [{regServerAddress}] is not valid.");
                }
            }
            catch (Exception ex)
            {
                // Other exceptions, including the one thrown for a null address, are logged as
                // errors and return false.
                Logger.LogError(ex, "The remote server has thrown an internal error");
            }
            return false;
        }

        /// <summary>
        /// Lists users from the registration server and maps each one to an Installer, rebuilding
        /// an admin-role deep link from its stored registrationId plus the current settings.
        /// Accepted status is derived from state: "pending" gives IsInviteAccepted false and
        /// InviteStatusID 0, and any other value, including null, gives true and 1.
        /// </summary>
        public async Task<ResultModel<List<Installer>>> GetInstallers()
        {
            var settingsConfig = await GetMobileAccessOption();
            // A null query makes SendToBackend issue a GET.
            var installersResult = await SendToBackend<List<YPTOKEYUserBackendResult>>(settingsConfig, null, "/api/users");

            if (installersResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("[Yptokey] Couldn't Get a list of users by Yptokey Backend");
                return ResultModel<List<Installer>>.FailureModelResult(installersResult.ErrorCode, installersResult.Errors);
            }

            var installers = new List<Installer>();
            foreach (var installer in installersResult.Model)
            {
                var ins = new Installer()
                {
                    LastName = installer.l_name,
                    CompanyName = installer.company,
                    Email = installer.email,
                    FirstName = installer.f_name,
                    InstallerID = installer.id,
                    PhoneNumber = installer.phone,
                    IsInviteAccepted = (installer.state != NotAcceptedInvite),
                    InviteStatusID = installer.state == NotAcceptedInvite ? 0 : 1,
                };

                // Only Regid and settings are set, so the rebuilt link carries null usertoken and
                // delegatortoken. InstallerID comes from the user's id, while the link's regid
                // comes from registrationId.
                ins.InviteLink = CreateMobileLink(new InviteTokenYPTOKEY()
                {
                    BcId = settingsConfig.BcId,
                    CompanyName = settingsConfig.CompanyName,
                    DelegatorAddress = settingsConfig.DelegatorAddress,
                    OrgSmartContractAddr = settingsConfig.OrgSmartContractAddr,
                    Regid = installer.registrationId,
                    RegServerAddress = settingsConfig.RegServerAddress,
                }, true);

                installers.Add(ins);
            }
            return ResultModel<List<Installer>>.SuccessModelResult(installers);
        }

        /// <summary>
        /// Deletes through a GET on the user's delete path. Success requires both a successful
        /// transport and a non-empty Result in the reply, and the installer id is echoed back on
        /// success.
        /// </summary>
        public async Task<ResultModel<string>> DeleteInstaller(string installerID)
        {
            var settingsConfig = await GetMobileAccessOption();
            var deleteResult = await SendToBackend<SimpleYPTOKEYBackendResult>(settingsConfig, null , "/api/users/delete/" + installerID);

            if(deleteResult.ResultCode != ResultCode.Success || string.IsNullOrEmpty(deleteResult.Model.Result))
            {
                Logger.LogError("[Yptokey] Couldn't delete installer by Yptokey Backend");
                return ResultModel<string>.FailureModelResult(deleteResult.ErrorCode, deleteResult.Errors);
            }
            return ResultModel<string>.SuccessModelResult(installerID);
        }

        /// <summary>
        /// Fetches one user by id and maps it exactly as GetInstallers does, including the
        /// pending-state rule and a rebuilt admin link.
        /// </summary>
        public async Task<ResultModel<Installer>> GetInstaller(string installerID)
        {
            var settingsConfig = await GetMobileAccessOption();
            var installerResult = await SendToBackend<YPTOKEYUserBackendResult>(settingsConfig, null, "/api/users/id/" + installerID);

            if (installerResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("[Yptokey] Couldn't get installer by Yptokey Backend");
                return ResultModel<Installer>.FailureModelResult(installerResult.ErrorCode, installerResult.Errors);
            }

            var installer = new Installer()
            {
                LastName = installerResult.Model.l_name,
                CompanyName = installerResult.Model.company,
                Email = installerResult.Model.email,
                FirstName = installerResult.Model.f_name,
                InstallerID = installerResult.Model.id,
                PhoneNumber = installerResult.Model.phone,
                IsInviteAccepted = (installerResult.Model.state != NotAcceptedInvite),
                InviteStatusID = installerResult.Model.state == NotAcceptedInvite ? 0 : 1,
                InviteLink = CreateMobileLink(new InviteTokenYPTOKEY()
                {
                    BcId = settingsConfig.BcId,
                    CompanyName = settingsConfig.CompanyName,
                    DelegatorAddress = settingsConfig.DelegatorAddress,
                    OrgSmartContractAddr = settingsConfig.OrgSmartContractAddr,
                    Regid = installerResult.Model.registrationId,
                    RegServerAddress = settingsConfig.RegServerAddress,
                }, true),
            };
            return ResultModel<Installer>.SuccessModelResult(installer);
        }

        /// <summary>
        /// Chooses the operation by InstallerID: a non-empty id updates the existing user, and a
        /// null or empty id creates a new installer with fresh tokens.
        /// </summary>
        public Task<ResultModel<Installer>> EditInstaller(Installer model)
        {
            if (!string.IsNullOrEmpty(model.InstallerID))
            {
                return UpdateInstaller(model);
            }
            else
            {
                return CreateInstaller(model);
            }
        }

        /// <summary>
        /// Read-modify-write: fetches the stored user, so id, address, state and registrationId are
        /// kept. It overwrites only the editable fields and posts the whole object back.
        /// </summary>
        private async Task<ResultModel<Installer>> UpdateInstaller(Installer model)
        {
            Logger.LogWarning("[Yptokey] Doesn't support method Edit installer");

            var settingsConfig = await GetMobileAccessOption();

            var get_res = await SendToBackend<YPTOKEYUserBackendResult>(settingsConfig, null, "/api/users/id/" + model.InstallerID);
            if (get_res.ResultCode != ResultCode.Success)
            {
                Logger.LogError("[Yptokey] Couldn't get installer by Yptokey Backend");
                return ResultModel<Installer>.FailureModelResult(get_res.ErrorCode, get_res.Errors);
            }

            // Only these five fields are taken from the caller; the email is written to the email
            // field, whereas creation sends it as address.
            get_res.Model.company = model.CompanyName;
            get_res.Model.email = model.Email;
            get_res.Model.f_name = model.FirstName;
            get_res.Model.l_name = model.LastName;
            get_res.Model.phone = model.PhoneNumber;

            // Sets the returned model's status from the stored state, so the caller's own
            // InviteStatusID is replaced and it can see whether the invite was accepted.
            model.InviteStatusID = get_res.Model.state == NotAcceptedInvite ? 0 : 1;

            var userInfoResult = await SendToBackend<SimpleYPTOKEYBackendResult>(settingsConfig, get_res.Model, "/api/users/update");
            // Unlike creation, an update also requires a non-empty Result in the reply.
            if (userInfoResult.ResultCode != ResultCode.Success || string.IsNullOrEmpty(userInfoResult.Model.Result))
            {
                Logger.LogError("[Yptokey] Couldn't update installer by Yptokey Backend");
                return ResultModel<Installer>.FailureModelResult(userInfoResult.ErrorCode, userInfoResult.Errors);
            }
            return ResultModel<Installer>.SuccessModelResult(model);
        }

        /// <summary>
        /// Follows the same three steps as Create, with three differences: the library request sets
        /// isinstbranchdel to true, the user record also gets the phone number, and the link uses
        /// the admin role. Returns an Installer whose id is the new Regid and whose InviteStatusID
        /// is 0, matching the pending state just written.
        /// </summary>
        private async Task<ResultModel<Installer>> CreateInstaller(Installer model)
        {
            var settingsConfig = await GetMobileAccessOption();

            var inviteTokensResult = await SendToLibrary<InviteTokenYPTOKEY>(settingsConfig, new
            {
                password = settingsConfig.Password,
                name = settingsConfig.Account,
                contractAddr = settingsConfig.OrgSmartContractAddr,
                delegateTo = settingsConfig.DelegatorAddress,
                bcid = settingsConfig.BcId,
                isinstbranchdel = true,
            },
            "/newinvite");

            if (inviteTokensResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("[Yptokey] Couldn't create invite token by Node.js wrapper");
                return ResultModel<Installer>.FailureModelResult(inviteTokensResult.ErrorCode, inviteTokensResult.Errors);
            }

            // Same check as Create: all three values must be present before a user is registered.
            if (inviteTokensResult.Model == null || string.IsNullOrEmpty(inviteTokensResult.Model.DelegatorToken)
                || string.IsNullOrEmpty(inviteTokensResult.Model.Regid) || string.IsNullOrEmpty(inviteTokensResult.Model.UserToken))
            {
                var errorMessage = inviteTokensResult.Model?.Err ?? $"Error get invite token. DelegatorToken: {inviteTokensResult.Model?.DelegatorToken} | Regid: {inviteTokensResult.Model?.Regid} | UserToken: {inviteTokensResult.Model?.UserToken}";
                Logger.LogError("[Yptokey] " + errorMessage);
                return ResultModel<Installer>.FailureModelResult(inviteTokensResult.ErrorCode, errorMessage);
            }

            var userInfo = new
            {
                state = NotAcceptedInvite,
                id = inviteTokensResult.Model.Regid,
                f_name = model.FirstName,
                l_name = model.LastName,
                address = model.Email,
                company = model.CompanyName,
                phone = model.PhoneNumber,
            };

            var userInfoResult = await SendToBackend<SimpleYPTOKEYBackendResult>(settingsConfig, userInfo, "/api/users/create");
            if (userInfoResult.ResultCode != ResultCode.Success)
            {
                Logger.LogError("[Yptokey] Couldn't createUser by Yptokey Backend");
                return ResultModel<Installer>.FailureModelResult(userInfoResult.ErrorCode, userInfoResult.Errors);
            }

            inviteTokensResult.Model.DelegatorAddress = settingsConfig.DelegatorAddress;
            inviteTokensResult.Model.OrgSmartContractAddr = settingsConfig.OrgSmartContractAddr;
            inviteTokensResult.Model.CompanyName = settingsConfig.CompanyName;
            inviteTokensResult.Model.RegServerAddress = settingsConfig.RegServerAddress;
            inviteTokensResult.Model.BcId = settingsConfig.BcId;

            // Fields come from the values actually sent, so the returned installer mirrors the
            // user record just created.
            var installer = new Installer()
            {
                CompanyName = userInfo.company,
                Email = userInfo.address,
                FirstName = userInfo.f_name,
                LastName = userInfo.l_name,
                PhoneNumber = userInfo.phone,
                InstallerID = inviteTokensResult.Model.Regid,
                InviteLink = CreateMobileLink(inviteTokensResult.Model, true),
                InviteStatusID = 0,
            };

            return ResultModel<Installer>.SuccessModelResult(installer);
        }

        /// <summary>
        /// Returns fixed site, company and build values without contacting any server.
        /// </summary>
        public Task<ResultModel<SystemInfo>> GetSystemInfoAsync()
        {
            return Task.FromResult(ResultModel<SystemInfo>.SuccessModelResult(new SystemInfo() { SiteID = "001", CompanyName = "Ixdalin", BuildVersion = "0.0.0.1" }));
        }
    }
}
