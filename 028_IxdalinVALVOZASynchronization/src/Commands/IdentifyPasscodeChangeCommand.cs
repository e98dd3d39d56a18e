/*
 * Packages one current SynchronizationData and a read-only list of earlier ones as a MediatR
 * request with no response value, for its handler to act on.
 */
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using System;
using System.Collections.Generic;

using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

internal sealed record IdentifyPasscodeChangeCommand : IRequest
{
    public IdentifyPasscodeChangeCommand(SynchronizationData currentData, IReadOnlyList<SynchronizationData> previousData)
    {
        // Nulls throw here, so both properties are always set; an empty list still passes.
        CurrentData = currentData ?? throw new ArgumentNullException(nameof(currentData));
        PreviousData = previousData ?? throw new ArgumentNullException(nameof(previousData));
    }

    public SynchronizationData CurrentData { get; }

    public IReadOnlyList<SynchronizationData> PreviousData { get; }
}
