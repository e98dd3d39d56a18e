/*
 * Wraps one SynchronizationData as a MediatR request whose handler answers with a
 * SynchronizationMediatorResponse.
 */
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

internal sealed record SynchronizeNewUsersCommand : IRequest<SynchronizationMediatorResponse>
{
    private readonly SynchronizationData _synchronizationData;

    /// <summary>
    /// Null is rejected here, so a handler reading SynchronizationData never receives null.
    /// </summary>
    public SynchronizeNewUsersCommand(SynchronizationData synchronizationData) =>
        _synchronizationData = synchronizationData ?? throw new ArgumentNullException(nameof(synchronizationData));

    public SynchronizationData SynchronizationData => _synchronizationData;
}
