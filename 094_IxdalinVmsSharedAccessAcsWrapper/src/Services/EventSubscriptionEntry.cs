/*
 * Holds one receiver's event subscription and turns raw client events into mapped events for that
 * receiver. OnEventAsync drops null events and events whose device is not in EntityIds. It then
 * looks up the event type, maps the event through the proxy's mapping provider, and passes
 * delivery to the proxy's FireAcsEvent as a callback. Every path returns a completed task.
 */
using System;
using System.Threading.Tasks;
using Ixdalin.Utilities;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy;
using Ixdalin.Platform.Access.Client;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;
using System.Linq;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
	internal sealed class EventSubscriptionEntry : SubscriptionEntry
	{
		public EventSubscriptionEntry(IAcsEventReceiver eventReceiver, IAcsProxyInternal acsProxy) : base(acsProxy)
		{
			EventReceiver = eventReceiver;
		}

		public IEventSubscription Subscription { get; set; }

		public IAcsEventReceiver EventReceiver { get; set; }

		public Task OnEventAsync(AcsEvent acsEvent)
		{
			if (acsEvent == null)
			{
				return Task.CompletedTask;
			}

			if (Logger.IsDebugEnabled)
			{
				Log(acsEvent);
			}

			// Don't process events that do not belong to this proxy instance.
			if (!EntityIds.Exists(o => o == acsEvent.DeviceId))
			{
				return Task.CompletedTask;
			}

			// An unknown event type, or a mapping that returns null, drops the event without any
			// log entry.
			var eventType = GetEventType(acsEvent.EventTypeId);
			if (eventType != null)
			{
				var mappedEvent = acsProxy.AcsDescriptors.MappingProvider.CreateAcsEvent(acsEvent, eventType);
				if (mappedEvent != null)
				{
					acsProxy.FireAcsEvent(() =>
					{
						// The event is delivered as a one-element list. The receiver is read when
						// the callback runs, so a receiver that is null at that moment gets
						// nothing.
						EventReceiver?.OnEvent(new[] { mappedEvent }.ToList());
					});
				}
			}

			return Task.CompletedTask;
		}

		private void Log(AcsEvent acsEvent)
		{
			Logger.DebugFormat("Access system '{0}' | Received event | Event Type Id '{1}' | Device Id '{2}' | Id '{3}' | Creation Time '{4}' | Logged Time '{5}'", Utility.GetHost(acsProxy.NetworkAddress), acsEvent.EventTypeId, acsEvent.DeviceId, acsEvent.Id, acsEvent.CreationTime, acsEvent.LoggedTime);
		}
	}
}
