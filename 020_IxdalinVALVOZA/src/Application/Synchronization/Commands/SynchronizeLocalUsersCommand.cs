/*
 * MediatR request carrying one SynchronizationData payload; sending it returns a
 * SynchronizationMediatorResponse from its registered handler.
 */
using System;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
    internal sealed record SynchronizeLocalUsersCommand : IRequest<SynchronizationMediatorResponse>
    {
        public SynchronizeLocalUsersCommand(SynchronizationData synchronizationData)
        {
            // Null is rejected here, so handlers may read SynchronizationData without checking it.
            SynchronizationData = synchronizationData
                ?? throw new ArgumentNullException(nameof(synchronizationData));
        }

        public SynchronizationData SynchronizationData { get; }
    }
}
