/*
 * Handles state updates pushed for one subscription. Each State is filtered to the entry's device
 * ids, matched to its StateType, mapped into wrapper events and handed to the proxy for delivery
 * to the state receiver. The work is synchronous, so OnStateAsync returns an already completed
 * task on every path.
 */
using System.Linq;
using System.Threading.Tasks;

using Ixdalin.Platform.Access.Client;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
    internal sealed class StateSubscriptionEntry : SubscriptionEntry
    {
        public StateSubscriptionEntry(IAcsStateReceiver stateReceiver, IAcsProxyInternal acsProxy)
            : base(acsProxy)
        {
            StateReceiver = stateReceiver;
        }

        public IStateSubscription Subscription { get; set; }

        public IAcsStateReceiver StateReceiver { get; set; }

        public Task OnStateAsync(State acsState)
        {
            if (acsState == null)
            {
                return Task.CompletedTask;
            }

            if (Logger.IsDebugEnabled)
            {
                Log(acsState);
            }

            // Exact string match on SourceId; a state for a device not in EntityIds, or any state
            // while the list is empty, is dropped.
            if (!EntityIds.Exists(o => o == acsState.SourceId))
            {
                return Task.CompletedTask;
            }

            StateType type = GetStateType(acsState.TypeId);
            // When the lookup returns null for the type id, the state is skipped without mapping.
            if (type != null)
            {
                // ToList materializes the mapped sequence once, before the lambda captures it; a
                // null or empty result sends nothing to the receiver.
                var mappedEvents = acsProxy.AcsDescriptors.MappingProvider.CreateAcsEvents(acsState, type)?.ToList();
                if (mappedEvents != null && mappedEvents.Any())
                {
                    acsProxy.FireAcsEvent(() => { StateReceiver?.OnStateChangedEvent(mappedEvents); });
                }
            }

            return Task.CompletedTask;
        }

        private void Log(State acsState)
        {
            // A null LastUpdated is printed as <null> rather than failing the log call.
            Logger.DebugFormat(
                "Access system '{0}' | Received state '{1}' from device id '{2}' | state value '{3}' | last updated '{4}'",
                Utility.GetHost(acsProxy.NetworkAddress),
                acsState.TypeId,
                acsState.SourceId,
                acsState.Value,
                acsState.LastUpdated?.UtcDateTime.ToString() ?? "<null>");
        }
    }
}
