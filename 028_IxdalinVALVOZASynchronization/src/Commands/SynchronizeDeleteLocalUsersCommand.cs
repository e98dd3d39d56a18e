/*
 * Wraps one synchronization snapshot as a MediatR request answered with a
 * SynchronizationMediatorResponse. The constructor rejects null, so SynchronizationData is never
 * null.
 */
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using System;

namespace Ixdalin.VALVOZA.Synchronization.Commands
{
    internal sealed class SynchronizeDeleteLocalUsersCommand : IRequest<SynchronizationMediatorResponse>
    {
        public SynchronizeDeleteLocalUsersCommand(
            SynchronizationData synchronizationData)
        {
            SynchronizationData = synchronizationData ?? throw new ArgumentNullException(nameof(synchronizationData));
        }

        public SynchronizationData SynchronizationData { get; }
    }
}
