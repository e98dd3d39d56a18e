using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using System;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

/// <summary>
/// Synchronizes the multi-device user data.
/// </summary>
internal sealed record SynchronizeMultiDeviceUserDataCommand
    : IRequest<SynchronizationMediatorResponse>
{
    public SynchronizeMultiDeviceUserDataCommand(SynchronizationData synchronizationData)
    {
        // A null argument throws at construction, so no request exists without data; the
        // getter-only property never changes afterwards.
        SynchronizationData = synchronizationData ?? throw new ArgumentNullException(nameof(synchronizationData));
    }

    /// <summary>
    /// Gets the synchronization data.
    /// </summary>
    public SynchronizationData SynchronizationData { get; }
}
