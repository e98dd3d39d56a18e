/*
 * Resolves a credential id to its holder's name or photo through the access client. Each public
 * method checks the proxy connection, then turns the credential id into a holder id with
 * GetCredentialHolderIdAsync, then queries the holder endpoint with that id. Init must supply the
 * proxy before either lookup, and the proxy is the only state the methods share. A cancellation
 * requested through the caller's token is rethrown unchanged. Any other failure becomes a
 * ProxyCommunicationException. An unknown credential gives a null holder, or an empty photo array.
 */
using Ixdalin.Vms.Shared.Subsystem.Contracts;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Ixdalin.Utilities;
using Ixdalin.Platform.Access.Client;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Entities;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.DefaultMapper;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.States;
using Microsoft.Rest;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
	internal sealed class AcsCredentialHolderService : IAcsCredentialHolderService, IAcsService
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(AcsCredentialHolderService));

		/// <summary>
		/// Set only by Init. GetCredentialHolderAsync treats a null value as not connected.
		/// </summary>
		private IAcsProxyInternal acsProxy;

		public void Init(IAcsProxyInternal proxy)
		{
			acsProxy = proxy;
		}

		public async Task<AcsCredentialHolder> GetCredentialHolderAsync(string credentialId, CancellationToken cancellationToken)
		{
			if (string.IsNullOrEmpty(credentialId))
			{
				throw new ArgumentNullException(nameof(credentialId));
			}

			if (acsProxy == null)
			{
				throw new ProxyCommunicationException("Acs proxy is not connected");
			}

			// The client is read once, so the connection check and the calls below use the same
			// instance.
			var client = acsProxy.AccessClient;
			if (!acsProxy.IsConnected ||
				client == null)
			{
				throw new ProxyCommunicationException("Acs proxy is not connected");
			}

			try
			{
				CredentialHolder credentialHolderInformation = null;
				// This takes two round trips: credential id to holder id, then holder id to holder
				// record. An empty or null holder id skips the second call and leaves the result
				// null.
				var credentialHolderId = await GetCredentialHolderIdAsync(credentialId, cancellationToken, client);
				if (!string.IsNullOrEmpty(credentialHolderId))
				{
					credentialHolderInformation = await client.CredentialHolders.GetAsync(credentialHolderId,
						null, cancellationToken);
				}

				if (Logger.IsDebugEnabled)
				{
					if (credentialHolderInformation == null)
					{
						Logger.DebugFormat("Acs system '{0}' | No credential holder information found! | credential id {1}", Utility.GetHost(acsProxy.NetworkAddress), credentialId);
					}
					else
					{
						Logger.DebugFormat("Acs system '{0}' | Retrieved info about credential holder | credential id {1} | name '{2} {3}'", Utility.GetHost(acsProxy.NetworkAddress), credentialId, credentialHolderInformation.FirstName, credentialHolderInformation.LastName);
					}
				}

				// The constructor receives the last name before the first name, the reverse of the
				// order in the debug log above.
				return credentialHolderInformation == null ? null : new AcsCredentialHolder(credentialId, credentialHolderInformation.LastName, credentialHolderInformation.FirstName);
			}
			catch (OperationCanceledException ex)
			{
				// Only a cancellation from the caller's own token passes through unchanged, after
				// a warning. A cancellation raised by anything else is wrapped as a communication
				// error without being logged.
				if (cancellationToken.IsCancellationRequested)
				{
					Logger.WarnFormat("Acs system '{0}' | Retrieving credential holder information has been canceled.", Utility.GetHost(acsProxy.NetworkAddress));
					throw;
				}

				throw new ProxyCommunicationException("Error sending a command. See inner exception.", ex);
			}
			catch (Exception ex)
			{
				// Every other exception is logged with the host and wrapped, so callers see one
				// exception type. Argument and connection errors are thrown before the try block
				// and are not wrapped.
				Logger.ErrorFormat("Acs system '{0}' | Retrieving credential holder information failed with an exception: {1}", Utility.GetHost(acsProxy.NetworkAddress), ex);
				throw new ProxyCommunicationException("Error retrieving credential holder information. See inner exception.", ex);
			}
		}

		public async Task<byte[]> GetPhotoAsync(string credentialId, CancellationToken cancellationToken)
		{
			if (string.IsNullOrEmpty(credentialId))
			{
				throw new ArgumentNullException(nameof(credentialId));
			}

			var client = acsProxy.AccessClient;
			if (!acsProxy.IsConnected ||
				client == null)
			{
				throw new ProxyCommunicationException("Acs proxy is not connected");
			}

			try
			{
				CredentialHolderPhoto photo = null;
				var credentialHolderId = await GetCredentialHolderIdAsync(credentialId, cancellationToken, client);
				if (!string.IsNullOrEmpty(credentialHolderId))
				{
					photo = await client.CredentialHolders.GetPhotoAsync(credentialHolderId,
						null, null, null, cancellationToken);
				}

				if (Logger.IsDebugEnabled)
				{
					Logger.DebugFormat("Acs system '{0}' | Retrieved credential holder photo | id {1} | photo size {2}", Utility.GetHost(acsProxy.NetworkAddress), credentialId, photo != null ? photo.Image?.Length.ToString() : "<no image>");
				}

				// A missing photo or a photo with a null Image yields a zero-length array, never
				// null. For example, a holder found without an image returns new byte[0].
				return photo?.Image == null ? new byte[] { } : ConvertImage(photo.Image);
			}
			catch (OperationCanceledException ex)
			{
				if (cancellationToken.IsCancellationRequested)
				{
					Logger.WarnFormat("Acs system '{0}' | Retrieving credential holder photo has been canceled.", Utility.GetHost(acsProxy.NetworkAddress));
					throw;
				}

				throw new ProxyCommunicationException("Error sending a command. See inner exception.", ex);
			}
			catch (Exception ex)
			{
				Logger.ErrorFormat("Acs system '{0}' | Retrieving Retrieving credential holder photo failed with an exception: {1}", Utility.GetHost(acsProxy.NetworkAddress), ex);
				throw new ProxyCommunicationException("Error retrieving credential holder photo. See inner exception.", ex);
			}
		}

		/// <summary>
		/// Returns null when the credential is not found or carries no holder id. The lookup uses
		/// the caller's cancellation token.
		/// </summary>
		private static async Task<string> GetCredentialHolderIdAsync(string credentialId, CancellationToken cancellationToken, IAmsClient client)
		{
			var credential = await client.AcsCredentials.GetAsync(credentialId,
				null, cancellationToken);
			return credential?.CredentialHolderId;
		}

		/// <summary>
		/// Returns the given array itself, with no conversion applied.
		/// </summary>
		private static byte[] ConvertImage(byte[] imageBytes)
		{
			return imageBytes;
		}

		/// <summary>
		/// Holds no resources of its own, and the proxy set by Init is not disposed here.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
