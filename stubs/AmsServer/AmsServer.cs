// Stand-in for the Access Management System (AMS) REST API server and its token endpoint, which
// the access-control wrapper (Ixdalin.Vms.Shared.Access.AcsWrapper, through
// Ixdalin.Platform.Access.Client) connects to. A plain server that commands doors: it holds a site
// (device tree, types, credentials, holders; site.json), signs users in, answers the API calls, keeps
// the door/output states that commands change and logs the events of readers.
//
//   GET  /.well-known/openid-configuration        discovery (issuer, token_endpoint, jwks_uri)
//   GET  /.well-known/openid-configuration/jwks   key set (empty: the tokens are opaque)
//   POST /connect/token                           password grant for the site's client id and users
//   api/v1/... (Bearer token required, else 401):
//   GET  version | deviceTypes | stateTypes | eventTypes | commandTypes
//   GET  devices[?parentId=]   GET devices/{id} (404 if unknown)
//   POST devices/commands {deviceId, commandTypeId}
//   POST devices/accessResponses {deviceId, commandTypeId, credentialId}   answers an access request
//   GET  states[?deviceId=&stateTypeId=]
//   GET  events[?cursor=]   events after the cursor; without one, none and the newest cursor
//   GET  acsCredentials/{id}   credentialHolders/{id}   credentialHolders/{id}/photo
// A card is presented at a reader with PresentCredential (or "present READER CARDNO" on the console).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.AmsServer
{
    public sealed class AmsServer : IDisposable
    {
        private const string ApiPath = "/api/v1/";
        private static readonly TimeSpan AccessRequestTimeout = TimeSpan.FromSeconds(30);

        private readonly object sync = new object();
        private readonly JObject site;
        private readonly HttpListener listener = new HttpListener();
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly List<JObject> events = new List<JObject>();
        private readonly List<JObject> states;
        private readonly Dictionary<string, DateTimeOffset> accessRequests = new Dictionary<string, DateTimeOffset>();

        /// <summary>
        /// Serves the site at <paramref name="url"/> (e.g. http://127.0.0.1:5080/) once started.
        /// </summary>
        public AmsServer(string url, string siteFile)
        {
            site = JObject.Parse(File.ReadAllText(siteFile));
            var now = DateTimeOffset.UtcNow;
            foreach (var device in site["devices"].Children<JObject>().Where(d => d["capabilities"] == null))
            {
                device["capabilities"] = new JArray();
            }
            states = site["states"].Children<JObject>().ToList();
            foreach (var state in states)
            {
                state["lastUpdated"] = now;
            }
            Url = url.EndsWith("/") ? url : url + "/";
            listener.Prefixes.Add(Url);
        }

        public string Url { get; }

        public void Start()
        {
            listener.Start();
            Task.Run(AcceptAsync);
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// A card is held to a reader: unknown and blocked cards are denied; at a reader with manual
        /// authorization an access request waits for the operator's answer; else access is granted.
        /// </summary>
        public void PresentCredential(string readerId, string credentialNo)
        {
            lock (sync)
            {
                var reader = Find("devices", readerId) ?? throw new ArgumentException("Unknown reader " + readerId);
                var credential = site["credentials"].Children<JObject>().FirstOrDefault(c => (string)c["credentialNo"] == credentialNo);
                if (credential == null)
                {
                    LogEvent("EventTypes.AccessDeniedUnknownCard", reader, null, credentialNo);
                }
                else if ((bool?)credential["blocked"] == true)
                {
                    LogEvent("EventTypes.AccessDeniedBlacklisted", reader, credential);
                }
                else if (reader["capabilities"]?.Values<string>().Contains("DeviceCapabilitiesKeys.ManualAuthorization") == true)
                {
                    var expiration = DateTimeOffset.UtcNow + AccessRequestTimeout;
                    accessRequests[readerId + "\n" + credential["id"]] = expiration;
                    LogEvent("EventTypes.AccessRequest", reader, credential)["expirationTime"] = expiration;
                }
                else
                {
                    LogEvent("EventTypes.AccessGranted", reader, credential);
                }
            }
        }

        private async Task AcceptAsync()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            int status = 200;
            JToken body;
            try
            {
                lock (sync)
                {
                    body = Route(context.Request, ref status);
                }
            }
            catch (Exception ex) when (ex is JsonException || ex is ArgumentException)
            {
                status = 400;
                body = new JObject { ["error"] = "invalid_request", ["error_description"] = ex.Message };
            }

            try
            {
                var bytes = Encoding.UTF8.GetBytes(body == null ? string.Empty : body.ToString(Formatting.None));
                context.Response.StatusCode = status;
                // One request a connection, so a stopped server refuses the next call at once.
                context.Response.KeepAlive = false;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is IOException)
            {
                // The caller has gone.
            }
        }

        private JToken Route(HttpListenerRequest request, ref int status)
        {
            var path = request.Url.AbsolutePath;
            var baseUrl = request.Url.GetLeftPart(UriPartial.Authority);
            var method = request.HttpMethod;
            if (method == "GET" && path == "/.well-known/openid-configuration")
            {
                return new JObject
                {
                    ["issuer"] = baseUrl,
                    ["jwks_uri"] = baseUrl + "/.well-known/openid-configuration/jwks",
                    ["token_endpoint"] = baseUrl + "/connect/token",
                    ["grant_types_supported"] = new JArray("password"),
                };
            }
            if (method == "GET" && path == "/.well-known/openid-configuration/jwks")
            {
                return new JObject { ["keys"] = new JArray() };
            }
            if (method == "POST" && path == "/connect/token")
            {
                var form = ReadForm(request);
                var basic = request.Headers["Authorization"] ?? string.Empty;
                if (!form.ContainsKey("client_id") && basic.StartsWith("Basic "))
                {
                    // Client id (and secret) as an HTTP Basic header of form-encoded parts.
                    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(basic.Substring(6).Trim())).Split(':');
                    form["client_id"] = HttpUtility.UrlDecode(pair[0]);
                }
                return IssueToken(form, ref status);
            }
            if (!path.StartsWith(ApiPath))
            {
                status = 404;
                return null;
            }

            var authorization = request.Headers["Authorization"] ?? string.Empty;
            if (!authorization.StartsWith("Bearer ") || !tokens.Contains(authorization.Substring(7)))
            {
                status = 401;
                return null;
            }

            var parts = path.Substring(ApiPath.Length).Split('/').Select(Uri.UnescapeDataString).ToArray();
            var query = request.QueryString;
            JToken result = null;
            switch (method + " " + parts[0] + (parts.Length > 1 ? "/" : string.Empty))
            {
                case "GET version":
                    result = new JObject { ["version"] = site["version"] };
                    break;
                case "GET deviceTypes":
                case "GET stateTypes":
                case "GET eventTypes":
                case "GET commandTypes":
                    result = site[parts[0]];
                    break;
                case "GET devices":
                    result = new JArray(site["devices"].Where(d => query["parentId"] == null || (string)d["parentId"] == query["parentId"]));
                    break;
                case "GET devices/":
                    result = Find("devices", parts[1]);
                    break;
                case "POST devices/":
                    var command = JObject.Parse(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
                    result = parts[1] == "commands" ? Execute(command, false) : parts[1] == "accessResponses" ? Execute(command, true) : null;
                    break;
                case "GET states":
                    result = new JArray(states.Where(s => (query["deviceId"] == null || (string)s["sourceId"] == query["deviceId"]) &&
                                                          (query["stateTypeId"] == null || (string)s["typeId"] == query["stateTypeId"])));
                    break;
                case "GET events":
                    var cursor = query["cursor"] == null ? events.Count : int.Parse(query["cursor"], CultureInfo.InvariantCulture);
                    var page = events.Skip(cursor).ToList();
                    result = new JObject { ["acsEvents"] = new JArray(page), ["nextCursor"] = (cursor + page.Count).ToString(CultureInfo.InvariantCulture) };
                    break;
                case "GET acsCredentials/":
                    result = Find("credentials", parts[1]);
                    break;
                case "GET credentialHolders/":
                    var holder = Find("credentialHolders", parts[1]);
                    if (holder != null && parts.Length > 2 && parts[2] == "photo")
                    {
                        result = new JObject { ["credentialHolderId"] = holder["id"], ["image"] = holder["photo"] };
                    }
                    else if (holder != null && parts.Length == 2)
                    {
                        result = new JObject { ["id"] = holder["id"], ["firstName"] = holder["firstName"], ["lastName"] = holder["lastName"] };
                    }
                    break;
            }

            if (result == null)
            {
                status = 404;
            }
            return result;
        }

        private JToken IssueToken(Dictionary<string, string> form, ref int status)
        {
            form.TryGetValue("grant_type", out var grantType);
            form.TryGetValue("client_id", out var clientId);
            form.TryGetValue("username", out var userName);
            form.TryGetValue("password", out var password);
            form.TryGetValue("scope", out var scope);
            string error = null;
            if (grantType != "password")
            {
                error = "unsupported_grant_type";
            }
            else if (clientId != (string)site["clientId"])
            {
                error = "invalid_client";
            }
            else if (!string.IsNullOrEmpty(scope) && scope.Split(' ').Any(s => s != (string)site["scope"]))
            {
                error = "invalid_scope";
            }
            else if (!site["users"].Any(u => (string)u["name"] == userName && (string)u["password"] == (password ?? string.Empty)))
            {
                error = "invalid_grant";
            }

            if (error != null)
            {
                status = 400;
                return new JObject { ["error"] = error };
            }

            var token = Guid.NewGuid().ToString("N");
            tokens.Add(token);
            return new JObject { ["access_token"] = token, ["token_type"] = "Bearer", ["expires_in"] = 3600, ["scope"] = site["scope"] };
        }

        /// <summary>
        /// Executes a command of the device's type on the device; reader answers need the access
        /// request of the credential at that reader.
        /// </summary>
        private JObject Execute(JObject command, bool accessResponse)
        {
            var device = Find("devices", (string)command["deviceId"]);
            var commandTypeId = (string)command["commandTypeId"];
            if (device == null)
            {
                return Failed("DeviceNotFound", "Unknown device");
            }
            var deviceType = Find("deviceTypes", (string)device["deviceTypeId"]);
            if (deviceType?["commandTypeIds"]?.Values<string>().Contains(commandTypeId) != true)
            {
                return Failed("CommandNotSupported", "The device does not execute " + commandTypeId);
            }

            var deviceId = (string)device["id"];
            var doorMode = (string)states.FirstOrDefault(s => (string)s["sourceId"] == deviceId && (string)s["typeId"] == "StateTypes.DoorMode")?["value"];
            switch (commandTypeId)
            {
                case "CommandTypes.DoorBlock":
                    SetState(deviceId, "StateTypes.DoorMode", "DoorMode.Blocked");
                    break;
                case "CommandTypes.DoorUnblock":
                    if (doorMode == "DoorMode.Blocked")
                    {
                        SetState(deviceId, "StateTypes.DoorMode", "DoorMode.Normal");
                    }
                    break;
                case "CommandTypes.EnablePermanentOpen":
                    if (doorMode == "DoorMode.Blocked")
                    {
                        return Failed("DoorBlocked", "A blocked door is not opened");
                    }
                    SetState(deviceId, "StateTypes.DoorMode", "DoorMode.PermanentOpen");
                    break;
                case "CommandTypes.DisablePermanentOpen":
                    if (doorMode == "DoorMode.PermanentOpen")
                    {
                        SetState(deviceId, "StateTypes.DoorMode", "DoorMode.Normal");
                    }
                    break;
                case "CommandTypes.SetDigitalOutput":
                    SetState(deviceId, "StateTypes.DigitalOutput", "DigitalOutput.Set");
                    break;
                case "CommandTypes.ClearDigitalOutput":
                    SetState(deviceId, "StateTypes.DigitalOutput", "DigitalOutput.Cleared");
                    break;
                case "CommandTypes.ReaderGrantAccessNormal":
                    LogEvent("EventTypes.AccessGranted", device, null)["displayText"] = "Access granted by operator";
                    break;
                case "CommandTypes.ReaderReplyAccessGranted":
                case "CommandTypes.ReaderReplyAccessDenied":
                    var credential = Find("credentials", (string)command["credentialId"]);
                    var key = deviceId + "\n" + (string)command["credentialId"];
                    if (!accessResponse || credential == null || !accessRequests.TryGetValue(key, out var expiration) || expiration < DateTimeOffset.UtcNow)
                    {
                        return Failed("NoAccessRequest", "No open access request of the credential at the reader");
                    }
                    accessRequests.Remove(key);
                    LogEvent(commandTypeId == "CommandTypes.ReaderReplyAccessGranted" ? "EventTypes.AccessGranted" : "EventTypes.AccessRequestDenied", device, credential);
                    break;
            }
            return new JObject { ["success"] = true };
        }

        private static JObject Failed(string code, string message) =>
            new JObject { ["success"] = false, ["error"] = new JObject { ["code"] = code, ["message"] = message } };

        private void SetState(string deviceId, string stateTypeId, string value)
        {
            var state = states.FirstOrDefault(s => (string)s["sourceId"] == deviceId && (string)s["typeId"] == stateTypeId);
            if (state == null)
            {
                states.Add(state = new JObject { ["sourceId"] = deviceId, ["typeId"] = stateTypeId });
            }
            if ((string)state["value"] != value)
            {
                state["value"] = value;
                state["lastUpdated"] = DateTimeOffset.UtcNow;
            }
        }

        private JObject LogEvent(string eventTypeId, JObject device, JObject credential, string credentialNo = null)
        {
            var holder = credential == null ? null : Find("credentialHolders", (string)credential["credentialHolderId"]);
            var now = DateTimeOffset.UtcNow;
            var acsEvent = new JObject
            {
                ["id"] = (events.Count + 1).ToString(CultureInfo.InvariantCulture),
                ["eventTypeId"] = eventTypeId,
                ["displayText"] = (string)Find("eventTypes", eventTypeId)?["name"],
                ["deviceId"] = device["id"],
                ["deviceName"] = device["name"],
                ["credentialId"] = credential?["id"],
                ["credentialNo"] = credential?["credentialNo"] ?? credentialNo,
                ["credentialHolderId"] = holder?["id"],
                ["credentialHolderFirstName"] = holder?["firstName"],
                ["credentialHolderLastName"] = holder?["lastName"],
                ["creationTime"] = now,
                ["loggedTime"] = now,
            };
            events.Add(acsEvent);
            return acsEvent;
        }

        private JObject Find(string collection, string id) =>
            site[collection].Children<JObject>().FirstOrDefault(item => (string)item["id"] == id);

        private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            var text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            var form = HttpUtility.ParseQueryString(text);
            return form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k]);
        }
    }
}
