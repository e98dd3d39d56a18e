/*
 * Keeps at most one event subscription and one state subscription per receiver on the access
 * client, and routes their callbacks through per-receiver entry objects. Subscribing removes and
 * disposes any existing entry for that receiver, validates each requested id against the device
 * endpoint, opens a client subscription bound to the new entry's callbacks, and then registers the
 * entry. State subscriptions also replay each valid id's current states through that same
 * callback. Both dictionaries share one lock, and every await runs outside it. Init must supply
 * the proxy before subscribing; until then unsubscribing does nothing.
 */
using Ixdalin.Vms.Shared.Subsystem.Contracts;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using Ixdalin.Utilities;
using log4net;
using Ixdalin.Platform.Access.Client;
using System.Threading.Tasks;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.States;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Entities;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
	internal sealed class AcsEventAndStatesService : IAcsEventAndStatesService, IAcsService
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(AcsEventAndStatesService));

		/// <summary>
		/// One lock guards both dictionaries. It is held only around dictionary access and never
		/// across an await.
		/// </summary>
		private readonly object syncSubscribers = new object();
		/// <summary>
		/// Keyed by the receiver object, so a second subscribe by the same receiver replaces its
		/// entry rather than adding another.
		/// </summary>
		private readonly Dictionary<IAcsEventReceiver, EventSubscriptionEntry> receiver2EventSubscription = new Dictionary<IAcsEventReceiver, EventSubscriptionEntry>();
		private readonly Dictionary<IAcsStateReceiver, StateSubscriptionEntry> receiver2StateSubscription = new Dictionary<IAcsStateReceiver, StateSubscriptionEntry>();

		private IAcsProxyInternal acsProxy;

		public void Init(IAcsProxyInternal proxy)
		{
			acsProxy = proxy;
		}

		public async Task<SubscriptionResult> SubscribeEventsAsync(List<string> entityIds,
			IAcsEventReceiver callbackReceiver, CancellationToken cancellationToken)
		{
			if (entityIds == null)
			{
				throw new ArgumentNullException(nameof(entityIds));
			}

			// An empty id list is rejected as out of range instead of creating a subscription that
			// would match nothing.
			if (entityIds.Count == 0)
			{
				throw new ArgumentOutOfRangeException(nameof(entityIds));
			}

			if (callbackReceiver == null)
			{
				throw new ArgumentNullException(nameof(callbackReceiver));
			}

			if (acsProxy == null)
			{
				throw new ProxyCommunicationException("Acs proxy is not connected");
			}

			var client = acsProxy.AccessClient;
			if (!acsProxy.IsConnected ||
				client == null)
			{
				throw new ProxyCommunicationException("Acs proxy is not connected");
			}

			try
			{
				// Must be un-subscribed (stop event reception) before it is updated. There can be no update via AMS
				// because we hide subscriptions within the AMS proxy - as the only event ist "FireAcsEvent", i.e.
				// a subscription update simply is the "subscription entry" needs to updated AND the subscription needs to
				// be subscribed anew.
				EventSubscriptionEntry oldSubscription;

				lock (syncSubscribers)
				{
					// The old entry is removed under the lock and disposed after it is released,
					// so it is no longer reachable from this service while its subscription
					// closes.
					if (receiver2EventSubscription.TryGetValue(callbackReceiver, out oldSubscription))
					{
						receiver2EventSubscription.Remove(callbackReceiver);
					}
				}

				// Dispose the subscription
				if (oldSubscription != null)
				{
					await oldSubscription.Subscription.DisposeAsync();
				}

				var eventSubscriptionEntry = new EventSubscriptionEntry(callbackReceiver, acsProxy);
				// Validation fills the entry's EntityIds with the ids the server returns a device
				// for, and returns the rest. For example, with ids [A, B] and B not found,
				// EntityIds becomes [A] and the result is [B], so events for B are later dropped
				// by the entry's device filter.
				var invalidEntities = await ValidateEntitiesAsync(entityIds, client, eventSubscriptionEntry, cancellationToken);

				// Create new subscription
				eventSubscriptionEntry.Subscription = await client.Events.SubscribeAsync(eventSubscriptionEntry.OnEventAsync, eventSubscriptionEntry.OnClosedAsync, cancellationToken);

				lock (syncSubscribers)
				{
					// If another call for the same receiver registered an entry in the meantime,
					// the earlier entry is kept and this one is not stored.
					if (!receiver2EventSubscription.ContainsKey(callbackReceiver))
					{
						receiver2EventSubscription[callbackReceiver] = eventSubscriptionEntry;
					}
				}

				if (Logger.IsDebugEnabled)
				{
					Logger.DebugFormat("Acs proxy '{0}' | Created event subscription for {1} devices", Utility.GetHost(acsProxy.NetworkAddress), eventSubscriptionEntry.EntityIds.Count);
				}

				// Invalid ids are reported back instead of failing the call. The subscription is
				// created even when every id is invalid.
				return new SubscriptionResult(invalidEntities);
			}
			catch (OperationCanceledException ex)
			{
				if (cancellationToken.IsCancellationRequested)
				{
					// The caller's own cancellation propagates unwrapped. Other cancellations and
					// all other exceptions are wrapped without logging.
					throw;
				}

				throw new ProxyCommunicationException("Error subscribing to Acs events", ex);
			}
			catch (Exception ex)
			{
				throw new ProxyCommunicationException("Error subscribing to Acs events", ex);
			}
		}

		public async Task UnsubscribeEventsAsync(IAcsEventReceiver callbackReceiver)
		{
			if (callbackReceiver == null)
			{
				throw new ArgumentNullException(nameof(callbackReceiver));
			}

			// Without a proxy nothing can have been subscribed, so the call returns quietly
			// instead of throwing.
			if (acsProxy == null)
			{
				return;
			}

			EventSubscriptionEntry subscriptionEntry;

			lock (syncSubscribers)
			{
				if (receiver2EventSubscription.TryGetValue(callbackReceiver, out subscriptionEntry))
				{
					receiver2EventSubscription.Remove(callbackReceiver);

					if (Logger.IsDebugEnabled)
					{
						Logger.DebugFormat("Acs proxy '{0}' | Released event subscription for {1} devices", Utility.GetHost(acsProxy.NetworkAddress), subscriptionEntry.EntityIds.Count);
					}
				}
			}

			// Disposal happens outside the lock. An unknown receiver leaves subscriptionEntry
			// null, and nothing is disposed.
			if (subscriptionEntry?.Subscription != null)
			{
				await subscriptionEntry.Subscription.DisposeAsync();
			}
		}

		public async Task<SubscriptionResult> SubscribeStatesAsync(List<string> entityIds,
			IAcsStateReceiver callbackReceiver, CancellationToken cancellationToken)
		{
			if (entityIds == null)
			{
				throw new ArgumentNullException(nameof(entityIds));
			}

			if (entityIds.Count == 0)
			{
				throw new ArgumentOutOfRangeException(nameof(entityIds));
			}

			if (callbackReceiver == null)
			{
				throw new ArgumentNullException(nameof(callbackReceiver));
			}

			if (acsProxy == null)
			{
				throw new ProxyCommunicationException("Acs proxy is not connected");
			}

			var client = acsProxy.AccessClient;
			if (!acsProxy.IsConnected ||
				client == null)
			{
				throw new ProxyCommunicationException("Acs proxy is not connected");
			}

			try
			{
				// Must be un-subscribed (stop event reception) before it is updated. There can be no un-subscribe via AMS
				// because we hide subscriptions within the AMS proxy - as the only event ist "FireAcsEvent", i.e.
				// a subscription update simply is the "subscription entry" needs to updated AND the subscription needs to
				// be subscribed anew.
				StateSubscriptionEntry oldSubscription;

				lock (syncSubscribers)
				{
					if (receiver2StateSubscription.TryGetValue(callbackReceiver, out oldSubscription))
					{
						receiver2StateSubscription.Remove(callbackReceiver);
					}
				}

				// Dispose the subscription
				if (oldSubscription != null)
				{
					await oldSubscription.Subscription.DisposeAsync();
				}

				var stateSubscriptionEntry = new StateSubscriptionEntry(callbackReceiver, acsProxy);
				var invalidEntities = await ValidateEntitiesAsync(entityIds, acsProxy.AccessClient, stateSubscriptionEntry, cancellationToken);

				// Create new subscription
				stateSubscriptionEntry.Subscription = await client.States.SubscribeAsync(stateSubscriptionEntry.OnStateAsync, stateSubscriptionEntry.OnClosedAsync, cancellationToken);

				lock (syncSubscribers)
				{
					if (!receiver2StateSubscription.ContainsKey(callbackReceiver))
					{
						receiver2StateSubscription[callbackReceiver] = stateSubscriptionEntry;
					}
				}

				if (Logger.IsDebugEnabled)
				{
					Logger.DebugFormat("Acs proxy '{0}' | Created state subscription for {1} devices", Utility.GetHost(acsProxy.NetworkAddress), stateSubscriptionEntry.EntityIds.Count);
				}

				// Retrieve the initial states, although this could be an OPTIONAL feature it is absolutely mandatory
				// after a successful previous now expired subscription instead; there is not chance to otherwise
				// re-inject the states into the down-stream GARTEVO entities.
				foreach (var sourceId in entityIds)
				{
					if (invalidEntities.Contains(sourceId))
					{
						continue;
					}

					// Initial states are fetched for every requested id not reported invalid,
					// without the caller's cancellation token. A failing status is
					// only logged; an exception is wrapped as a communication error.
					Microsoft.Rest.HttpOperationResponse<IList<State>> states = await client.States.GetWithHttpMessagesAsync(sourceId, null, null, default);
					// Only a success status with a body replays states. Each state goes through
					// OnStateAsync, the same callback given to the live subscription, so the
					// receiver handles initial and live states the same way.
					if (states.Response.IsSuccessStatusCode && states.Body != null)
					{
						foreach (var state in states.Body)
						{
							if (Logger.IsDebugEnabled)
							{
								Logger.Debug("For entity " + sourceId + " initial state is " + state.Value + ".");
							}

							await stateSubscriptionEntry.OnStateAsync(state);
						}
					}
					else
					{
						if (Logger.IsDebugEnabled)
						{
							Logger.Debug("Could not get state for entity " + sourceId);
						}
					}
				}

				return new SubscriptionResult(invalidEntities);
			}
			catch (OperationCanceledException ex)
			{
				if (cancellationToken.IsCancellationRequested)
				{
					throw;
				}

				throw new ProxyCommunicationException("Error subscribing to Acs events", ex);
			}
			catch (Exception ex)
			{
				throw new ProxyCommunicationException("Error subscribing to Acs states", ex);
			}
		}

		public async Task UnsubscribeStatesAsync(IAcsStateReceiver callbackReceiver)
		{
			if (callbackReceiver == null)
			{
				throw new ArgumentNullException(nameof(callbackReceiver));
			}

			if (acsProxy == null)
			{
				return;
			}

			StateSubscriptionEntry subscriptionEntry;

			lock (syncSubscribers)
			{
				if (receiver2StateSubscription.TryGetValue(callbackReceiver, out subscriptionEntry))
				{
					receiver2StateSubscription.Remove(callbackReceiver);

					if (Logger.IsDebugEnabled)
					{
						Logger.DebugFormat("Acs proxy '{0}' | Released state subscription for {1} devices", Utility.GetHost(acsProxy.NetworkAddress), subscriptionEntry.EntityIds.Count);
					}
				}
			}

			if (subscriptionEntry?.Subscription != null)
			{
				await subscriptionEntry.Subscription.DisposeAsync();
			}
		}

		/// <summary>
		/// Only empties both maps under the lock. The client subscriptions held by the entries are
		/// not disposed by this method.
		/// </summary>
		public void Dispose()
		{
			lock (syncSubscribers)
			{
				receiver2EventSubscription.Clear();
				receiver2StateSubscription.Clear();
			}
		}

		/// <summary>
		/// Checks the ids one at a time with one device lookup each, so N ids cost N sequential
		/// server calls. A found device adds the id to the entry's EntityIds, and a null device
		/// marks it invalid. Duplicates are kept in whichever list they land in.
		/// </summary>
		private async Task<List<string>> ValidateEntitiesAsync(List<string> entityIdsToVerify, IAmsClient client, SubscriptionEntry subscriptionEntry, CancellationToken cancellationToken)
		{
			var invalidEntities = new List<string>();

			foreach (string entityId in entityIdsToVerify)
			{
				try
				{
					var device = await client.Devices.GetAsync(entityId, null, cancellationToken);
					if (device != null)
					{
						subscriptionEntry.EntityIds.Add(entityId);
					}
					else
					{
						invalidEntities.Add(entityId);
					}
				}
				catch (OperationCanceledException ex)
				{
					// Cancellation does not mark an id invalid. The caller's cancellation is
					// rethrown, and any other cancellation aborts the whole validation as a
					// communication error.
					if (cancellationToken.IsCancellationRequested)
					{
						throw;
					}

					throw new ProxyCommunicationException("Error validating enties", ex);
				}
				catch (Exception ex)
				{
					// Any other failure for a single id is logged at debug level and marks only
					// that id invalid; the loop continues with the next id.
					if (Logger.IsDebugEnabled)
					{
						Logger.DebugFormat("Acs proxy '{0}' | Exception when checking for a valid entity id; {1}", Utility.GetHost(acsProxy.NetworkAddress), ex);
					}
					invalidEntities.Add(entityId);
				}
			}

			return invalidEntities;
		}
	}
}
