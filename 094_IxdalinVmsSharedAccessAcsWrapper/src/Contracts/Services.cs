using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Commands;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Entities;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;
using Ixdalin.Vms.Shared.Subsystem.Contracts;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services
{
    /// <summary>
    /// Gives the access-control services of a proxy (IAcsEntityService, IAcsCommandService,
    /// IAcsCredentialHolderService, IAcsEventAndStatesService).
    /// </summary>
    public interface IAcsServiceProvider : ISubsystemServiceProvider
    {
    }

    public interface IAcsEntityService
    {
        /// <summary>
        /// Reads the devices and builds the tree: system, controllers, entrances, doors, readers,
        /// relays and inputs.
        /// </summary>
        Task<AcsSystem> GetEntityTreeAsync(CancellationToken cancellationToken);
    }

    public interface IAcsCommandService
    {
        Task<bool> ExecuteAsync(IAcsCommand command, CancellationToken cancellationToken);
    }

    public interface IAcsCredentialHolderService
    {
        Task<AcsCredentialHolder> GetCredentialHolderAsync(string credentialId, CancellationToken cancellationToken);

        Task<byte[]> GetPhotoAsync(string credentialId, CancellationToken cancellationToken);
    }

    public interface IAcsEventAndStatesService
    {
        Task<SubscriptionResult> SubscribeEventsAsync(List<string> entityIds, IAcsEventReceiver callbackReceiver, CancellationToken cancellationToken);

        Task UnsubscribeEventsAsync(IAcsEventReceiver callbackReceiver);

        Task<SubscriptionResult> SubscribeStatesAsync(List<string> entityIds, IAcsStateReceiver callbackReceiver, CancellationToken cancellationToken);

        Task UnsubscribeStatesAsync(IAcsStateReceiver callbackReceiver);
    }

    /// <summary>
    /// Receives the events of the subscribed devices.
    /// </summary>
    public interface IAcsEventReceiver
    {
        void OnEvent(List<IAcsEvent> events);
    }

    /// <summary>
    /// Receives the state changes of the subscribed devices, as events.
    /// </summary>
    public interface IAcsStateReceiver
    {
        void OnStateChangedEvent(List<IAcsEvent> events);
    }
}
