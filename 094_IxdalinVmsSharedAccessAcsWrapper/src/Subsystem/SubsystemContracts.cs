using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Vms.Shared.Subsystem.Contracts
{
    /// <summary>
    /// Connects the video system to a subsystem (e.g. an access-control server) and gives a proxy.
    /// </summary>
    public interface ISubsystemConnector
    {
        Task<ISubsystemProxy> ConnectAsync(string networkAddress, string user, string password, object connectionToken, CancellationToken cancellationToken);

        Task<ISubsystemProxy> ConnectAsync(string networkAddress, string user, string password, object connectionToken, EventHandler<ProxyConnectionStateChangeEventArgs> connectionEventHandler, IProxySettings proxySettings, CancellationToken cancellationToken);

        Task<ISubsystemProxy> ConnectAsync(string networkAddress, IList<X509Certificate> clientCertificates, object connectionToken, EventHandler<ProxyConnectionStateChangeEventArgs> connectionEventHandler, IProxySettings proxySettings, CancellationToken cancellationToken);
    }

    /// <summary>
    /// A connection to a subsystem and the services it offers.
    /// </summary>
    public interface ISubsystemProxy : IDisposable
    {
        string NetworkAddress { get; }

        string UserName { get; }

        object ConnectionToken { get; }

        X509Certificate ServerCertificate { get; }

        ProxyConnectionState ConnectionState { get; }

        ISubsystemServiceProvider ServiceProvider { get; }

        IProxySettings Settings { get; }

        void CloseConnection();

        event EventHandler<ProxyConnectionStateChangeEventArgs> ConnectionStateChangeEvent;
    }

    /// <summary>
    /// Gives the services of a proxy by their interface type.
    /// </summary>
    public interface ISubsystemServiceProvider
    {
        bool TryGetService<T>(out T service);
    }

    /// <summary>
    /// The services of a proxy, registered under their interface types.
    /// </summary>
    public interface ISubsystemServiceRegistry<out TService> : ISubsystemServiceProvider
    {
        IEnumerable<TService> Services { get; }

        void AddService(Type serviceType, object service);
    }

    public interface IProxySettings
    {
        /// <summary>
        /// Time between two checks of the connection.
        /// </summary>
        TimeSpan CheckConnectionTimeout { get; set; }
    }

    public enum ProxyConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        ConnectionFailed,
        WrongCredentials,
        LostConnection
    }

    public class ProxyConnectionStateChangeEventArgs : EventArgs
    {
        public ProxyConnectionStateChangeEventArgs(object connectionToken, ProxyConnectionState oldState, ProxyConnectionState newState)
        {
            ConnectionToken = connectionToken;
            OldState = oldState;
            NewState = newState;
        }

        public object ConnectionToken { get; }

        public ProxyConnectionState OldState { get; }

        public ProxyConnectionState NewState { get; }
    }

    /// <summary>
    /// A subsystem could not be reached or did not answer a call.
    /// </summary>
    public class ProxyCommunicationException : Exception
    {
        public ProxyCommunicationException(string message)
            : base(message)
        {
        }

        public ProxyCommunicationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The result of a subscription: the entity ids that the subsystem does not know.
    /// </summary>
    public class SubscriptionResult
    {
        public SubscriptionResult(List<string> invalidEntityIds)
        {
            InvalidEntityIds = invalidEntityIds ?? new List<string>();
        }

        public List<string> InvalidEntityIds { get; }
    }
}
