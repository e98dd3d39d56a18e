using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Platform.Access.Client.Models;
using Microsoft.Rest;

namespace Ixdalin.Platform.Access.Client
{
    /// <summary>
    /// Client of the Access Management System (AMS) REST API.
    /// </summary>
    public interface IAmsClient : IDisposable
    {
        /// <summary>
        /// The base URI of the service.
        /// </summary>
        Uri BaseUri { get; set; }

        IVersion Version { get; }

        IDeviceTypes DeviceTypes { get; }

        IStateTypes StateTypes { get; }

        IEventTypes EventTypes { get; }

        ICommandTypes CommandTypes { get; }

        IDevices Devices { get; }

        IStates States { get; }

        IEvents Events { get; }

        IAcsCredentials AcsCredentials { get; }

        ICredentialHolders CredentialHolders { get; }
    }

    public interface IVersion
    {
        /// <summary>
        /// Gets the API version.
        /// </summary>
        Task<HttpOperationResponse<VersionDocument>> GetWithHttpMessagesAsync(Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IDeviceTypes
    {
        Task<HttpOperationResponse<IList<DeviceType>>> GetAllWithHttpMessagesAsync(Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IStateTypes
    {
        Task<HttpOperationResponse<IList<StateType>>> GetAllWithHttpMessagesAsync(Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IEventTypes
    {
        Task<HttpOperationResponse<IList<EventType>>> GetAllWithHttpMessagesAsync(Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface ICommandTypes
    {
        Task<HttpOperationResponse<IList<CommandType>>> GetAllWithHttpMessagesAsync(Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IDevices
    {
        /// <summary>
        /// Gets the devices, all of them or the children of <paramref name="parentId"/>.
        /// </summary>
        Task<HttpOperationResponse<IList<Device>>> GetAllWithHttpMessagesAsync(string parentId = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Gets a device; the body is null when the service does not know the id.
        /// </summary>
        Task<HttpOperationResponse<Device>> GetWithHttpMessagesAsync(string id, string acceptLanguage = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Executes a command on a device.
        /// </summary>
        Task<CommandResult> ExecuteAsync(CommandContext commandContext, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Answers an access request of a reader for a credential.
        /// </summary>
        Task<CommandResult> ExecuteAccessResponseAsync(AccessResponseCommandContext commandContext, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IStates
    {
        /// <summary>
        /// Gets the states of a device, all of them or those of one state type.
        /// </summary>
        Task<HttpOperationResponse<IList<State>>> GetWithHttpMessagesAsync(string deviceId, string stateTypeId = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Subscribes to state changes of all devices; <paramref name="onClosed"/> is called once the
        /// subscription ends, with the exception that ended it or null.
        /// </summary>
        Task<IStateSubscription> SubscribeAsync(Func<State, Task> onState, Func<Exception, Task> onClosed, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IEvents
    {
        /// <summary>
        /// Gets the events logged after <paramref name="cursor"/>; without a cursor, none, with the
        /// cursor of the newest event.
        /// </summary>
        Task<HttpOperationResponse<AcsEventQueryResponse>> GetWithHttpMessagesAsync(string cursor = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Subscribes to the events of all devices logged from now on; <paramref name="onClosed"/> is
        /// called once the subscription ends, with the exception that ended it or null.
        /// </summary>
        Task<IEventSubscription> SubscribeAsync(Func<AcsEvent, Task> onEvent, Func<Exception, Task> onClosed, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IAcsCredentials
    {
        Task<HttpOperationResponse<AcsCredential>> GetWithHttpMessagesAsync(string id, string acceptLanguage = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface ICredentialHolders
    {
        Task<HttpOperationResponse<CredentialHolder>> GetWithHttpMessagesAsync(string id, string acceptLanguage = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<CredentialHolderPhoto>> GetPhotoWithHttpMessagesAsync(string id, int? width = default(int?), int? height = default(int?), string acceptLanguage = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }

    /// <summary>
    /// A running event subscription.
    /// </summary>
    public interface IEventSubscription
    {
        /// <summary>
        /// Ends the subscription.
        /// </summary>
        Task DisposeAsync();
    }

    /// <summary>
    /// A running state subscription.
    /// </summary>
    public interface IStateSubscription
    {
        /// <summary>
        /// Ends the subscription.
        /// </summary>
        Task DisposeAsync();
    }

    /// <summary>
    /// Creates signed-in clients of the AMS API.
    /// </summary>
    public interface IClientFactory
    {
        /// <summary>
        /// Signs <paramref name="user"/> in at the AMS at <paramref name="networkUri"/> and returns a
        /// client that sends the access token.
        /// </summary>
        Task<IAmsClient> CreateAccessClientAsync(Uri networkUri, string user, string password);
    }
}
