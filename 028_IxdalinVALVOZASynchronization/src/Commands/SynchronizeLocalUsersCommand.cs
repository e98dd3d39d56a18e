using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Linq;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

/// <summary>
/// Synchronizes the local users in the database with the users fetched from the VMS.
/// </summary>
internal sealed record SynchronizeLocalUsersCommand
    : IRequest<SynchronizationMediatorResponse>
{
    public SynchronizeLocalUsersCommand(SynchronizationData synchronizationData)
    {
        // Rejecting null here lets the handler read SynchronizationData without a check; the
        // property has no setter, so this is its only assignment.
        SynchronizationData = synchronizationData ?? throw new ArgumentNullException(nameof(synchronizationData));
    }

    /// <summary>
    /// Gets the synchronization data.
    /// </summary>
    public SynchronizationData SynchronizationData { get; }
}
