/*
 * Internal proxy contract that subscription code relies on: the client and descriptors, a
 * connection flag, a request to disconnect after a failure, and FireAcsEvent, which receives event
 * delivery wrapped in an Action.
 */
using System;
using System.Threading.Tasks;

using Ixdalin.Platform.Access.Client;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Descriptors;
using Ixdalin.Vms.Shared.Subsystem.Contracts;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy
{
    internal interface IAcsProxyInternal : ISubsystemProxy, IDisposable
    {
        /// <summary>
        /// The client instance that enables communication to the subsystem.
        /// </summary>
        IAmsClient AccessClient { get; }

        IAcsDescriptors AcsDescriptors { get; }

        bool IsConnected { get; }

        Task RequestDisconnectOnFailureAsync();

        void FireAcsEvent(Action action);
    }
}
