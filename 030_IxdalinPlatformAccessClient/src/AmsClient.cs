using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Platform.Access.Client.Models;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client
{
    /// <summary>
    /// Client of the AMS REST API (paths under api/v1 of <see cref="BaseUri"/>). Subscriptions poll
    /// the service every <see cref="SubscriptionPollingInterval"/>.
    /// </summary>
    public class AmsClient : ServiceClient<AmsClient>, IAmsClient
    {
        private const string ApiPath = "api/v1/";

        public AmsClient(Uri baseUri, ServiceClientCredentials credentials, params DelegatingHandler[] handlers)
            : base(handlers)
        {
            BaseUri = baseUri ?? throw new ArgumentNullException(nameof(baseUri));
            Credentials = credentials;
            Credentials?.InitializeServiceClient(this);
            Version = new VersionOperations(this);
            DeviceTypes = new DeviceTypesOperations(this);
            StateTypes = new StateTypesOperations(this);
            EventTypes = new EventTypesOperations(this);
            CommandTypes = new CommandTypesOperations(this);
            Devices = new DevicesOperations(this);
            States = new StatesOperations(this);
            Events = new EventsOperations(this);
            AcsCredentials = new AcsCredentialsOperations(this);
            CredentialHolders = new CredentialHoldersOperations(this);
        }

        public Uri BaseUri { get; set; }

        public ServiceClientCredentials Credentials { get; }

        public TimeSpan SubscriptionPollingInterval { get; set; } = TimeSpan.FromSeconds(1);

        public JsonSerializerSettings SerializationSettings { get; } = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
        };

        public IVersion Version { get; }
        public IDeviceTypes DeviceTypes { get; }
        public IStateTypes StateTypes { get; }
        public IEventTypes EventTypes { get; }
        public ICommandTypes CommandTypes { get; }
        public IDevices Devices { get; }
        public IStates States { get; }
        public IEvents Events { get; }
        public IAcsCredentials AcsCredentials { get; }
        public ICredentialHolders CredentialHolders { get; }

        /// <summary>
        /// Sends one request. A 404 answer gives a null body when <paramref name="notFoundIsNull"/> is
        /// set; any other unsuccessful status throws <see cref="HttpOperationException"/>.
        /// </summary>
        internal async Task<HttpOperationResponse<T>> SendAsync<T>(HttpMethod method, string path,
            IDictionary<string, string> query, object body, Dictionary<string, List<string>> customHeaders,
            CancellationToken cancellationToken, bool notFoundIsNull = false)
        {
            var baseUrl = BaseUri.AbsoluteUri.EndsWith("/") ? BaseUri.AbsoluteUri : BaseUri.AbsoluteUri + "/";
            var url = baseUrl + ApiPath + path;
            var queryParameters = query?.Where(p => p.Value != null).Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)).ToList();
            if (queryParameters != null && queryParameters.Count > 0)
            {
                url += "?" + string.Join("&", queryParameters);
            }

            var request = new HttpRequestMessage(method, url);
            if (customHeaders != null)
            {
                foreach (var header in customHeaders)
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            string requestContent = null;
            if (body != null)
            {
                requestContent = SafeJsonConvert.SerializeObject(body, SerializationSettings);
                request.Content = new StringContent(requestContent, Encoding.UTF8, "application/json");
            }

            if (Credentials != null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                await Credentials.ProcessHttpRequestAsync(request, cancellationToken).ConfigureAwait(false);
            }

            var response = await HttpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
            var responseContent = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            var result = new HttpOperationResponse<T> { Request = request, Response = response };
            if (response.StatusCode == HttpStatusCode.NotFound && notFoundIsNull)
            {
                return result;
            }

            if (!response.IsSuccessStatusCode)
            {
                var ex = new HttpOperationException($"Operation returned an invalid status code '{response.StatusCode}'")
                {
                    Request = new HttpRequestMessageWrapper(request, requestContent),
                    Response = new HttpResponseMessageWrapper(response, responseContent),
                };
                request.Dispose();
                response.Dispose();
                throw ex;
            }

            try
            {
                result.Body = SafeJsonConvert.DeserializeObject<T>(responseContent, SerializationSettings);
            }
            catch (JsonException ex)
            {
                request.Dispose();
                response.Dispose();
                throw new SerializationException("Unable to deserialize the response.", responseContent, ex);
            }

            return result;
        }

        private static Dictionary<string, List<string>> WithLanguage(Dictionary<string, List<string>> customHeaders, string acceptLanguage)
        {
            if (acceptLanguage == null)
            {
                return customHeaders;
            }

            var headers = customHeaders == null ? new Dictionary<string, List<string>>() : new Dictionary<string, List<string>>(customHeaders);
            headers["Accept-Language"] = new List<string> { acceptLanguage };
            return headers;
        }

        private class VersionOperations : IVersion
        {
            private readonly AmsClient client;

            public VersionOperations(AmsClient client) => this.client = client;

            public Task<HttpOperationResponse<VersionDocument>> GetWithHttpMessagesAsync(Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken)) =>
                client.SendAsync<VersionDocument>(HttpMethod.Get, "version", null, null, customHeaders, cancellationToken);
        }

        private class DeviceTypesOperations : IDeviceTypes
        {
            private readonly AmsClient client;

            public DeviceTypesOperations(AmsClient client) => this.client = client;

            public Task<HttpOperationResponse<IList<DeviceType>>> GetAllWithHttpMessagesAsync(Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken)) =>
                client.SendAsync<IList<DeviceType>>(HttpMethod.Get, "deviceTypes", null, null, customHeaders, cancellationToken);
        }

        private class StateTypesOperations : IStateTypes
        {
            private readonly AmsClient client;

            public StateTypesOperations(AmsClient client) => this.client = client;

            public Task<HttpOperationResponse<IList<StateType>>> GetAllWithHttpMessagesAsync(Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken)) =>
                client.SendAsync<IList<StateType>>(HttpMethod.Get, "stateTypes", null, null, customHeaders, cancellationToken);
        }

        private class EventTypesOperations : IEventTypes
        {
            private readonly AmsClient client;

            public EventTypesOperations(AmsClient client) => this.client = client;

            public Task<HttpOperationResponse<IList<EventType>>> GetAllWithHttpMessagesAsync(Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken)) =>
                client.SendAsync<IList<EventType>>(HttpMethod.Get, "eventTypes", null, null, customHeaders, cancellationToken);
        }

        private class CommandTypesOperations : ICommandTypes
        {
            private readonly AmsClient client;

            public CommandTypesOperations(AmsClient client) => this.client = client;

            public Task<HttpOperationResponse<IList<CommandType>>> GetAllWithHttpMessagesAsync(Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken)) =>
                client.SendAsync<IList<CommandType>>(HttpMethod.Get, "commandTypes", null, null, customHeaders, cancellationToken);
        }

        private class DevicesOperations : IDevices
        {
            private readonly AmsClient client;

            public DevicesOperations(AmsClient client) => this.client = client;

            public Task<HttpOperationResponse<IList<Device>>> GetAllWithHttpMessagesAsync(string parentId = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken)) =>
                client.SendAsync<IList<Device>>(HttpMethod.Get, "devices", new Dictionary<string, string> { ["parentId"] = parentId }, null, customHeaders, cancellationToken);

            public Task<HttpOperationResponse<Device>> GetWithHttpMessagesAsync(string id, string acceptLanguage = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            {
                if (id == null)
                {
                    throw new ValidationException(ValidationRules.CannotBeNull, "id");
                }
                return client.SendAsync<Device>(HttpMethod.Get, "devices/" + Uri.EscapeDataString(id), null, null, WithLanguage(customHeaders, acceptLanguage), cancellationToken, notFoundIsNull: true);
            }

            public async Task<CommandResult> ExecuteAsync(CommandContext commandContext, CancellationToken cancellationToken = default(CancellationToken))
            {
                if (commandContext == null)
                {
                    throw new ValidationException(ValidationRules.CannotBeNull, "commandContext");
                }
                commandContext.Validate();
                using (var result = await client.SendAsync<CommandResult>(HttpMethod.Post, "devices/commands", null, commandContext, null, cancellationToken).ConfigureAwait(false))
                {
                    return result.Body;
                }
            }

            public async Task<CommandResult> ExecuteAccessResponseAsync(AccessResponseCommandContext commandContext, CancellationToken cancellationToken = default(CancellationToken))
            {
                if (commandContext == null)
                {
                    throw new ValidationException(ValidationRules.CannotBeNull, "commandContext");
                }
                commandContext.Validate();
                using (var result = await client.SendAsync<CommandResult>(HttpMethod.Post, "devices/accessResponses", null, commandContext, null, cancellationToken).ConfigureAwait(false))
                {
                    return result.Body;
                }
            }
        }

        private class StatesOperations : IStates
        {
            private readonly AmsClient client;

            public StatesOperations(AmsClient client) => this.client = client;

            public Task<HttpOperationResponse<IList<State>>> GetWithHttpMessagesAsync(string deviceId, string stateTypeId = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken)) =>
                client.SendAsync<IList<State>>(HttpMethod.Get, "states", new Dictionary<string, string> { ["deviceId"] = deviceId, ["stateTypeId"] = stateTypeId }, null, customHeaders, cancellationToken);

            /// <summary>
            /// Reads all states now and reports each state that is new or changed (value or time of
            /// change) at every later poll.
            /// </summary>
            public async Task<IStateSubscription> SubscribeAsync(Func<State, Task> onState, Func<Exception, Task> onClosed, CancellationToken cancellationToken = default(CancellationToken))
            {
                var known = new Dictionary<string, string>();
                async Task<IList<State>> ReadChangesAsync(CancellationToken token)
                {
                    var changed = new List<State>();
                    using (var response = await GetWithHttpMessagesAsync(null, null, null, token).ConfigureAwait(false))
                    {
                        foreach (var state in response.Body ?? new List<State>())
                        {
                            var key = state.SourceId + "\n" + state.TypeId;
                            var value = state.Value + "\n" + state.LastUpdated?.ToString("O");
                            if (!known.TryGetValue(key, out var knownValue) || knownValue != value)
                            {
                                known[key] = value;
                                changed.Add(state);
                            }
                        }
                    }
                    return changed;
                }

                await ReadChangesAsync(cancellationToken).ConfigureAwait(false);
                return new PollingSubscription(async token =>
                {
                    foreach (var state in await ReadChangesAsync(token).ConfigureAwait(false))
                    {
                        await onState(state).ConfigureAwait(false);
                    }
                }, client.SubscriptionPollingInterval, onClosed);
            }
        }

        private class EventsOperations : IEvents
        {
            private readonly AmsClient client;

            public EventsOperations(AmsClient client) => this.client = client;

            public Task<HttpOperationResponse<AcsEventQueryResponse>> GetWithHttpMessagesAsync(string cursor = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken)) =>
                client.SendAsync<AcsEventQueryResponse>(HttpMethod.Get, "events", new Dictionary<string, string> { ["cursor"] = cursor }, null, customHeaders, cancellationToken);

            /// <summary>
            /// Takes the cursor of the newest event now and reports the events logged after it at
            /// every later poll.
            /// </summary>
            public async Task<IEventSubscription> SubscribeAsync(Func<AcsEvent, Task> onEvent, Func<Exception, Task> onClosed, CancellationToken cancellationToken = default(CancellationToken))
            {
                string cursor;
                using (var first = await GetWithHttpMessagesAsync(null, null, cancellationToken).ConfigureAwait(false))
                {
                    cursor = first.Body?.NextCursor;
                }

                return new PollingSubscription(async token =>
                {
                    AcsEventQueryResponse page;
                    do
                    {
                        using (var response = await GetWithHttpMessagesAsync(cursor, null, token).ConfigureAwait(false))
                        {
                            page = response.Body;
                        }
                        foreach (var acsEvent in page?.AcsEvents ?? new List<AcsEvent>())
                        {
                            await onEvent(acsEvent).ConfigureAwait(false);
                        }
                        cursor = page?.NextCursor ?? cursor;
                    }
                    while (page?.AcsEvents != null && page.AcsEvents.Count > 0);
                }, client.SubscriptionPollingInterval, onClosed);
            }
        }

        private class AcsCredentialsOperations : IAcsCredentials
        {
            private readonly AmsClient client;

            public AcsCredentialsOperations(AmsClient client) => this.client = client;

            public Task<HttpOperationResponse<AcsCredential>> GetWithHttpMessagesAsync(string id, string acceptLanguage = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken)) =>
                client.SendAsync<AcsCredential>(HttpMethod.Get, "acsCredentials/" + Uri.EscapeDataString(id), null, null, WithLanguage(customHeaders, acceptLanguage), cancellationToken, notFoundIsNull: true);
        }

        private class CredentialHoldersOperations : ICredentialHolders
        {
            private readonly AmsClient client;

            public CredentialHoldersOperations(AmsClient client) => this.client = client;

            public Task<HttpOperationResponse<CredentialHolder>> GetWithHttpMessagesAsync(string id, string acceptLanguage = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken)) =>
                client.SendAsync<CredentialHolder>(HttpMethod.Get, "credentialHolders/" + Uri.EscapeDataString(id), null, null, WithLanguage(customHeaders, acceptLanguage), cancellationToken, notFoundIsNull: true);

            public Task<HttpOperationResponse<CredentialHolderPhoto>> GetPhotoWithHttpMessagesAsync(string id, int? width = default(int?), int? height = default(int?), string acceptLanguage = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken)) =>
                client.SendAsync<CredentialHolderPhoto>(HttpMethod.Get, "credentialHolders/" + Uri.EscapeDataString(id) + "/photo",
                    new Dictionary<string, string> { ["width"] = width?.ToString(), ["height"] = height?.ToString() }, null, WithLanguage(customHeaders, acceptLanguage), cancellationToken, notFoundIsNull: true);
        }

        /// <summary>
        /// Runs a poll every interval until disposed; a failing poll ends it and is reported to
        /// onClosed.
        /// </summary>
        private sealed class PollingSubscription : IEventSubscription, IStateSubscription
        {
            private readonly CancellationTokenSource cts = new CancellationTokenSource();
            private readonly Task loop;

            public PollingSubscription(Func<CancellationToken, Task> poll, TimeSpan interval, Func<Exception, Task> onClosed)
            {
                loop = Task.Run(async () =>
                {
                    try
                    {
                        while (!cts.IsCancellationRequested)
                        {
                            await Task.Delay(interval, cts.Token).ConfigureAwait(false);
                            await poll(cts.Token).ConfigureAwait(false);
                        }
                    }
                    catch (OperationCanceledException) when (cts.IsCancellationRequested)
                    {
                    }
                    catch (Exception ex)
                    {
                        await onClosed(ex).ConfigureAwait(false);
                    }
                });
            }

            public async Task DisposeAsync()
            {
                cts.Cancel();
                await loop.ConfigureAwait(false);
                cts.Dispose();
            }
        }
    }
}
