/*
 * Keeps one WCF channel to a central server alive for a derived client. A channel factory built
 * from a named endpoint configuration creates each channel at the configured address, with
 * "localhost" replaced by the parent's server name. Derived classes get the typed proxy from Open
 * or OpenIfRequired, then call Authenticate, which runs the derived AuthenticateImplementation and
 * records rejected credentials on the parent. The Channel property keeps channel and serviceClient
 * in step and hooks Faulted and Closed, so a broken channel is dropped. SetServerConnectionState
 * decides whether Open hands out a proxy at all.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using log4net;
using Ixdalin.Utilities;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Base class for all clients. It also stores the type of the object representing the client.
    /// </summary>
    /// <typeparam name="TWcfContract">The WCF service contract (e.g. IDirectorySamplesService).</typeparam>
    public abstract class WcfClientBase<TWcfContract, TClientType>
        : ISingleSiteClient, IDisposable where TWcfContract : class
    {
        /// <summary>
        /// There is one logger per closed generic type, because a static field of a generic class
        /// is separate for each pair of type arguments.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(WcfClientBase<TWcfContract, TClientType>));
        /// <summary>
        /// Built once in the constructor and reused by every Open, which may replace its endpoint
        /// binding and configure its endpoint before each channel is created.
        /// </summary>
        private readonly ChannelFactory<TWcfContract> channelFactory;
        /// <summary>
        /// Supplies the server name used for addresses and remote calls, and carries the
        /// HasInvalidUserCredentials flag that Authenticate reads and sets.
        /// </summary>
        private readonly ICentralServerProxyInfo parent;
        private readonly string endPointConfigName;//so we know what the wcf client is trying to connect to
        private RemoteCallDecorator remoteCallDecorator;
        /// <summary>
        /// channel and serviceClient hold the same object; only the Channel setter and
        /// RemoveChannelIfExists assign them.
        /// </summary>
        private ICommunicationObject channel;
        private TWcfContract serviceClient;
        /// <summary>
        /// While false, Open and OpenIfRequired return null without touching the channel; it starts
        /// true and only SetServerConnectionState changes it.
        /// </summary>
        private bool isServiceEnabled;

        protected abstract AuthenticationResult AuthenticateImplementation(Credentials userCredentials);

        protected WcfClientBase(ICentralServerProxyInfo parentToSet, string endPointConfigName, RemoteCallDecorator remoteCallDecorator)
        {
            this.parent = parentToSet;
            this.endPointConfigName = endPointConfigName;
            this.remoteCallDecorator = remoteCallDecorator;
            this.channelFactory = new ConfigurableChannelFactory<TWcfContract>(endPointConfigName);
            isServiceEnabled = true;
        }

        private ICommunicationObject Channel
        {
            get { return channel; }
            set
            {
                // Any current channel is unhooked and closed first, so assigning null only tears
                // down and a new channel never leaves the old one subscribed.
                RemoveChannelIfExists();

                if (value != null)
                {
                    channel = value;
                    channel.Faulted += ChannelFaulted;
                    channel.Closed += ChannelClosed;
                    // The factory's channel is also the typed proxy, so the same object is cast to
                    // the contract; ChannelClosed and ChannelFaulted compare their sender with
                    // this reference.
                    serviceClient = (TWcfContract)value;
                }
            }
        }

        /// <summary>
        /// Removes a channel, if one exists
        /// </summary>
        private void RemoveChannelIfExists()
        {
            if (channel != null)
            {
                // The handlers are removed before closing, so the Closed event raised by this
                // close does not re-enter the Channel setter.
                channel.Faulted -= ChannelFaulted;
                channel.Closed -= ChannelClosed;

                try
                {
                    // Any failure to close is swallowed, because the channel is dropped either
                    // way.
                    InternalRemoteCallDecorator.Call<EndpointNotFoundException>(Parent.ServerName, TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(3), channel.Close);
                }
                catch(Exception)
                {
                    // nothing to do
                }
                channel = null;
                serviceClient = null;
            }
        }

        protected TWcfContract Open()
        {
            // TimeSpan.Zero means the channel opens with its default timeout rather than an
            // explicit one.
            return Open(null, TimeSpan.Zero, new DefaultClientBehaviorSetter());
        }

        protected TWcfContract Open(ICustomBindingFactory customBindingFactory)
        {
            return Open(customBindingFactory, TimeSpan.Zero, new DefaultClientBehaviorSetter());
        }

        protected TWcfContract Open(ICustomBindingFactory customBindingFactory, TimeSpan connectTimeout)
        {
            return Open(customBindingFactory, connectTimeout, new DefaultClientBehaviorSetter());
        }

        protected TWcfContract Open(ICustomBindingFactory customBindingFactory, TimeSpan connectTimeout, ICustomBehaviorSetter customBehaviorSetter)
        {
            // The enabled check comes before the disposal check, so a disabled client that has
            // been disposed returns null instead of throwing.
            if (!isServiceEnabled)
            {
                return null;
            }

            if (Disposed)
            {
                throw new ObjectDisposedException(string.Format("Client of endpoint {0} is disposed.", endPointConfigName));
            }

            try
            {
                if (null != customBindingFactory)
                {
                    // This changes the factory's own endpoint, so a replacement binding stays in
                    // place for later Open calls that pass no factory.
                    var binding = customBindingFactory.CreateBinding(channelFactory.Endpoint.Binding);
                    if (null != binding)
                    {
                        channelFactory.Endpoint.Binding = binding;
                    }
                }

                if (null != customBehaviorSetter)
                {
                    customBehaviorSetter.Configure(channelFactory.Endpoint);
                }

                var serverUri = GetServerUri(channelFactory.Endpoint.Address, Parent.ServerName);
                var endpointAdresse = new EndpointAddress(new Uri(serverUri), channelFactory.Endpoint.Address.Identity, channelFactory.Endpoint.Address.Headers);

                // Assigning through the property releases any previous channel and wires the
                // events; the as-cast yields null if the created object is not a communication
                // object.
                Channel = channelFactory.CreateChannel(endpointAdresse) as ICommunicationObject;
                if (Channel != null)
                {
                    if (TimeSpan.Zero == connectTimeout)
                    {
                        InternalRemoteCallDecorator.Call<EndpointNotFoundException>(Parent.ServerName, Channel.Open);
                    }
                    else
                    {
                        InternalRemoteCallDecorator.Call<EndpointNotFoundException>(Parent.ServerName, () => Channel.Open(connectTimeout));
                    }
                    return serviceClient;
                }

                // Reached only when that cast gave null; the catch blocks below handle this
                // exception like any other, so it ends in Abort and a null return.
                throw new InvalidOperationException("Couldn't create device state service channnel. Check the application configuration.");
            }
            catch (TimeoutException timeoutException)
            {
                Logger.DebugFormat("Endpoint: {0},{1},{2},{3}", endPointConfigName, timeoutException.GetType(), timeoutException.Message, timeoutException.StackTrace);
            }
            catch (EndpointNotFoundException endpointNotFoundException)
            {
                Logger.DebugFormat("Endpoint: {0},{1},{2},{3}", endPointConfigName, endpointNotFoundException.GetType(), endpointNotFoundException.Message, endpointNotFoundException.StackTrace);
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Endpoint: {0},{1},{2},{3}", endPointConfigName, ex.GetType(), ex.Message, ex.StackTrace);
            }

            // Every failure path ends here: the partly built channel is aborted and the caller
            // gets null instead of an exception.
            Abort();

            return default(TWcfContract);
        }

        protected bool Authenticate(Credentials credentials)
        {
            // Stays at the enum default when serviceClient is null, because no authentication call
            // is made in that case.
            AuthenticationResult authResult = default(AuthenticationResult);
            try
            {
                if (credentials == null)
                {
                    throw new ArgumentNullException("credentials");
                }

                // Once the parent's credentials are marked invalid, later attempts return false
                // without contacting the server; only RemoteUserGroupCredentials still go ahead.
                if (!(credentials is RemoteUserGroupCredentials) && parent.HasInvalidUserCredentials)
                {
                    return false;
                }

                if (serviceClient != null)
                {
                    authResult = AuthenticateImplementation(credentials);
                    // Only an explicit AuthenticationFailed marks the parent's credentials
                    // invalid; any other result that is not Success closes the channel but leaves
                    // the flag unchanged.
                    if (authResult == AuthenticationResult.AuthenticationFailed)
                    {
                        parent.HasInvalidUserCredentials = true;
                    }

                    if (authResult != AuthenticationResult.Success)
                    {
                        Close();
                        Logger.ErrorFormat("Endpoint: {0}. Authorization failed. Username or password invalid.", endPointConfigName);
                    }
                }
            }
            catch (CommunicationException exception)
            {
                // Only communication errors are handled here, and the channel is aborted because
                // it may be faulted; the ArgumentNullException thrown above reaches the caller.
                Logger.ErrorFormat("Endpoint: {0}. Authorization failed. {1}", endPointConfigName, exception);
                Abort();

                return false;
            }

            return authResult == AuthenticationResult.Success;
        }

        private void ChannelClosed(object sender, EventArgs e)
        {
            // Events from channels that have already been replaced are ignored; clearing Channel
            // unhooks the handlers and clears the proxy.
            if (ReferenceEquals(serviceClient, sender)) Channel = null;
        }

        protected void Abort()
        {
            try
            {
                if (Channel != null)
                {
                    // Abort ends the channel at once without a graceful exchange with the server;
                    // the setter then still calls Close on it, and any failure there is ignored.
                    Channel.Abort();
                    Channel = null;
                }
            }
            catch
            {
                //Ignore any exception at this point
            }
        }

        private void ChannelFaulted(object sender, EventArgs e)
        {
            // A faulted channel cannot be used or closed gracefully, so it is aborted; the sender
            // check skips stale channels.
            if (ReferenceEquals(serviceClient, sender)) Abort();
        }

        protected void Close()
        {
            // Becomes true only after a graceful close succeeds; any exception leaves it false, so
            // the channel is aborted below.
            var isClosed = false;
            if (Channel != null)
            {
                try
                {
                    InternalRemoteCallDecorator.Call<EndpointNotFoundException>(Parent.ServerName, Channel.Close);
                    isClosed = true;
                    // Channel is cleared only after Close succeeds; on failure it stays set, so
                    // the Abort below can reach it.
                    Channel = null;
                }
                catch (TimeoutException exception)
                {
                    Logger.DebugFormat("Endpoint: {0},{1},{2},{3}", endPointConfigName, exception.GetType(), exception.Message, exception.StackTrace);
                }
                catch (CommunicationObjectFaultedException exception)
                {
                    Logger.DebugFormat("Endpoint: {0},{1},{2},{3}", endPointConfigName, exception.GetType(), exception.Message, exception.StackTrace);
                }
                catch (Exception ex)
                {
                    Logger.DebugFormat("Endpoint: {0},{1},{2},{3}", endPointConfigName, ex.GetType(), ex.Message, ex.StackTrace);
                }
            }

            if (!isClosed)
            {
                // Also runs when there was no channel, and in that case it does nothing.
                Abort();
            }
        }

        public Type ClientType
        {
            get
            {
                return typeof(TClientType);
            }
        }
        public ICentralServerProxyInfo Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// Gets the Internal remote call decorator.
        /// </summary>
        protected RemoteCallDecorator InternalRemoteCallDecorator
        {
            get { return remoteCallDecorator; }
        }
        /// <summary>
        /// Converts the Wcf enpoint address like "net.tcp://localhost:801/ILoginControlService" to "net.tcp://{remote ip}:801/ILoginControlService".
        /// </summary>
        /// <param name="endpointAddress">The Wcf endpoint address.</param>
        /// <param name="remoteIp">The remote host ip.</param>
        /// <returns>An uri which has the same port, protocol and service id but with a target host ip.</returns>
        private static string GetServerUri(EndpointAddress endpointAddress, string remoteIp)
        {
            var remoteUri = endpointAddress.ToString();
            // This is a plain text replacement on the whole address string, so an address without
            // "localhost" is returned unchanged.
            return remoteUri.Replace("localhost", remoteIp);
        }

        public void Dispose()
        {
            Dispose(true);
            // Follows the standard dispose pattern, so a derived class that adds a finalizer does
            // not run cleanup twice.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                try
                {
                    // Cleanup runs only when called through Dispose(); the channel is closed
                    // before the factory that created it.
                    if (disposing)
                    {
                        Close();
                        InternalRemoteCallDecorator.Call<EndpointNotFoundException>(Parent.ServerName, TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(3), () => channelFactory.Close());
                    }
                }
                catch
                {
                    //Ignore exception at shutdown
                }
                finally
                {
                    // Set in finally, so a failed close still marks the object disposed; a later
                    // Open on an enabled client then throws ObjectDisposedException.
                    Disposed = true;
                }
            }
        }

        private bool Disposed { get; set; }

        /// <summary>
        /// Sets the Server connection state.
        /// </summary>
        /// <param name="serverConnectionState">State of the server connection.</param>        
        public virtual void SetServerConnectionState(ServerConnectionState serverConnectionState)
        {
            // DisconnectedByServer still leaves the service enabled, while a lost connection, a
            // connection in progress or a disconnect by the client disables it; values outside the
            // enum throw.
            switch (serverConnectionState)
            {
                case ServerConnectionState.DirectConnection:
                case ServerConnectionState.DisconnectedByServer:
                case ServerConnectionState.LocalConnection:
                    isServiceEnabled = true;
                    break;
                // Service should be disabled after the connection is lost. 
                case ServerConnectionState.ConnectionLost:
                case ServerConnectionState.Connecting:
                case ServerConnectionState.Disconnected:
                case ServerConnectionState.DisconnectedByClient:
                case ServerConnectionState.DisconnectedDueToInvalidVersion:
                    isServiceEnabled = false;
                    break;
                default:
                    throw new InvalidEnumArgumentException("serverConnectionState", (int)serverConnectionState, typeof(ServerConnectionState));
            }
        }

        protected TWcfContract OpenIfRequired()
        {
            if (!isServiceEnabled)
            {
                return null;
            }

            // The current proxy is reused only while its channel is Opened; any other state, such
            // as Faulted, leads to a fresh parameterless Open. That Open replaces the old channel
            // and keeps any binding set by an earlier call.
            if(Channel == null || Channel.State != CommunicationState.Opened)
                return Open();
            return serviceClient;
        }
    }
}
