/*
 * Opens a connection to an access control system and hands back the connected proxy. The connector
 * checks the address and user, then builds fresh AcsDescriptors from its mapping provider and a
 * new AcsProxy from its two factories. It attaches the caller's state-change handler, if one is
 * given, and awaits the proxy's own ConnectAsync. Failures come back as
 * ProxyCommunicationException, but cancellation through the caller's token and critical exceptions
 * pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Utilities;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Descriptors;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services;
using Ixdalin.Vms.Shared.Subsystem.Contracts;
using log4net;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp
{
	/// <summary>
	/// Keeps no per-connection state, so one connector can create many independent proxies; each
	/// call builds its own descriptors and proxy.
	/// </summary>
	public class AcsConnector : ISubsystemConnector
	{
		private readonly DefaultMapper.AcsMappingProviderBase mappingProvider;
		private readonly IAcsServiceFactory accessServiceFactory;
		private readonly Ixdalin.Platform.Access.Client.IClientFactory accessClientFactory;
		private static readonly log4net.ILog Logger = LogManager.GetLogger(typeof(AcsConnector));
		/// <summary>
		/// Each dependency must be non-null or an ArgumentNullException is thrown, so later code
		/// can use the fields without checks.
		/// </summary>
		internal AcsConnector(DefaultMapper.AcsMappingProviderBase mappingProvider, IAcsServiceFactory accessServiceFactory, Ixdalin.Platform.Access.Client.IClientFactory accessClientFactory)
		{
			this.mappingProvider = mappingProvider ?? throw new ArgumentNullException(nameof (mappingProvider));
			this.accessServiceFactory = accessServiceFactory ?? throw new ArgumentNullException(nameof (accessServiceFactory));
			this.accessClientFactory = accessClientFactory ?? throw new ArgumentNullException(nameof (accessClientFactory));
		}
		/// <summary>
		/// Forwards to the main overload with no state-change handler and no proxy settings.
		/// </summary>
		public Task<ISubsystemProxy> ConnectAsync(string networkAddress, string user, string password, object connectionToken, CancellationToken cancellationToken)
		{
			return this.ConnectAsync(networkAddress, user, password, connectionToken, null, null, cancellationToken);
		}
		public async Task<ISubsystemProxy> ConnectAsync(string networkAddress, string user, string password, object connectionToken, EventHandler<ProxyConnectionStateChangeEventArgs> connectionEventHandler, IProxySettings proxySettings, CancellationToken cancellationToken)
		{
			if (string.IsNullOrEmpty(networkAddress))
			{
				throw new ArgumentException("networkAddress");
			}
			if (string.IsNullOrEmpty(user))
			{
				throw new ArgumentException("user");
			}
			Uri networkUri;
			// Because UriKind.RelativeOrAbsolute is used, relative strings also pass; only strings
			// the Uri parser rejects outright fail here.
			if (!Uri.TryCreate(networkAddress, UriKind.RelativeOrAbsolute, out networkUri))
			{
				throw new ArgumentException("The network address needs to be a Uri!", "networkAddress");
			}
			// An empty user is rejected, but a null password is turned into an empty string, so
			// the proxy always receives a non-null password.
			if (password == null)
			{
				password = string.Empty;
			}
			// This check sits outside the try block, so a token that is already cancelled throws
			// OperationCanceledException unwrapped, before any proxy is built.
			cancellationToken.ThrowIfCancellationRequested();
			// Declared before the try block so the general catch can detach the handler from a
			// proxy that was already created.
			AcsProxy proxy = null;
			try
			{
				AcsDescriptors descriptors = new AcsDescriptors(this.mappingProvider);
				proxy = new AcsProxy(this.accessServiceFactory, descriptors, this.accessClientFactory);
				// The handler is attached before connecting so that it also sees state changes
				// raised during the connect itself.
				if (connectionEventHandler != null)
				{
					proxy.ConnectionStateChangeEvent += connectionEventHandler;
				}
				await proxy.ConnectAsync(networkAddress, user, password, connectionToken, cancellationToken);
				return proxy;
			}
			catch (OperationCanceledException ex)
			{
				// Separates cancellation by the caller's token, which is rethrown as is, from
				// cancellation from any other source, which is reported as a communication
				// failure.
				if (cancellationToken.IsCancellationRequested)
				{
					throw;
				}
				throw new ProxyCommunicationException("Creating a connection to Acs system '" + networkAddress + "' failed with an exception.", ex);
			}
			catch (Exception e)
			{
				// Exceptions that ExceptionHandler.IsCritical flags propagate unchanged and skip
				// both the handler cleanup and the logging.
				if (ExceptionHandler.IsCritical(e))
				{
					throw;
				}
				// Detaching lets the failed proxy drop its reference to the caller's handler, so
				// no further state changes reach the caller.
				if (proxy != null && connectionEventHandler != null)
				{
					proxy.ConnectionStateChangeEvent -= connectionEventHandler;
				}
				// The IsDebugEnabled guard avoids formatting the exception text when debug logging
				// is off.
				if (AcsConnector.Logger.IsDebugEnabled)
				{
					AcsConnector.Logger.DebugFormat("Acs system '{0}' | Exception in ConnectAsync: {1}", networkAddress, e);
				}
				throw new ProxyCommunicationException("Creating a connection to Acs system '" + networkAddress + "' failed with an exception.", e);
			}
		}
		/// <summary>
		/// Certificate-based connections are not supported; this overload always throws
		/// NotSupportedException.
		/// </summary>
		public Task<ISubsystemProxy> ConnectAsync(string networkAddress, IList<X509Certificate> clientCertificates, object connectionToken, EventHandler<ProxyConnectionStateChangeEventArgs> connectionEventHandler, IProxySettings proxySettings, CancellationToken cancellationToken)
		{
			throw new NotSupportedException();
		}
	}
}
