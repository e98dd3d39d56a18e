/*
 * A MediatR request that carries synchronization data to its handler and expects a
 * SynchronizationMediatorResponse back.
 */
using System;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

internal sealed record SynchronizeMultiDeviceUserRangesCommand : IRequest<SynchronizationMediatorResponse>
{
    /// <summary>
    /// Throws ArgumentNullException on null, so SynchronizationData, which has no setter, is never
    /// null.
    /// </summary>
    public SynchronizeMultiDeviceUserRangesCommand(SynchronizationData synchronizationData)
        => SynchronizationData = synchronizationData ?? throw new ArgumentNullException(nameof(synchronizationData));

    public SynchronizationData SynchronizationData { get; }
}
