/*
 * Declares the metadata catalog of an access system. It holds a system type string, a version
 * document, the device, state, event and command type collections and a mapping provider. It also
 * offers lookups by id and an asynchronous load through an IAmsClient.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Ixdalin.Platform.Access.Client;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.DefaultMapper;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Descriptors
{
    internal interface IAcsDescriptors
    {
        string AcsSystemType { get; }

        VersionDocument SystemDescriptor { get; }

        IEnumerable<DeviceType> DeviceTypes { get; }

        IEnumerable<StateType> StateTypes { get; }

        IEnumerable<EventType> EventTypes { get; }

        IEnumerable<CommandType> CommandTypes { get; }

        /// <summary>
        /// Turns received access-system data into wrapper events; StateSubscriptionEntry passes it
        /// a State together with its StateType.
        /// </summary>
        AcsMappingProviderBase MappingProvider { get; }

        DeviceType GetDeviceType(string deviceTypeId);

        CommandType GetCommandType(string commandCategorie);

        EventType GetEventType(string eventTypeId);

        StateType GetStateType(string stateTypeId);

        Task LoadAsync(IAmsClient accessClient, CancellationToken cancellationToken);
    }
}
