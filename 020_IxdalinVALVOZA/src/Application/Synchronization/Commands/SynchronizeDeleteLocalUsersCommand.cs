/*
 * Wraps a SynchronizationData instance in a MediatR request answered with a
 * SynchronizationMediatorResponse. The constructor rejects null, so a handler can read
 * SynchronizationData without a null check.
 */
using System;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
    internal sealed class SynchronizeDeleteLocalUsersCommand : IRequest<SynchronizationMediatorResponse>
    {
        public SynchronizeDeleteLocalUsersCommand(SynchronizationData synchronizationData)
        {
            SynchronizationData = synchronizationData ?? throw new ArgumentNullException(nameof(synchronizationData));
        }

        public SynchronizationData SynchronizationData
        {
            get;
        }
    }
}
