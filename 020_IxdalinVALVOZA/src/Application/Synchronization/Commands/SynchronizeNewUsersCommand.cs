using System;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands;

/// <summary>
/// Represents a command to synchronize adding new users.
/// </summary>
/// <remarks>This command is used to synchronize new users by providing the necessary synchronization data.</remarks>
/// <returns>A <see cref="SynchronizationMediatorResponse"/> indicating the result of the synchronization operation.</returns>
internal sealed record SynchronizeNewUsersCommand : IRequest<SynchronizationMediatorResponse>
{
    /// <param name="synchronizationData">The data used for synchronization, including information about the new users to be added.</param>
    public SynchronizeNewUsersCommand(SynchronizationData synchronizationData)
    {
        // Rejecting null here means every constructed command carries data, so handlers can read
        // SynchronizationData without checking it.
        SynchronizationData = synchronizationData ?? throw new ArgumentNullException(nameof(synchronizationData));
    }

    /// <summary>
    /// Get-only, so it is set only by the constructor; record equality compares commands by this
    /// value.
    /// </summary>
    public SynchronizationData SynchronizationData { get; }
}
