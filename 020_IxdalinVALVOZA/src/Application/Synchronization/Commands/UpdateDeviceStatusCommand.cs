using System;
using System.Collections.Generic;

using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;

using MediatR;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands;

/// <summary>
/// Command that allows to update devices status.
/// </summary>
internal sealed record UpdateDeviceStatusCommand : IRequest
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateDeviceStatusCommand"/> record.
    /// </summary>
    /// <param name="devices">The list of device whose status shall be updated.</param>
    public UpdateDeviceStatusCommand(IReadOnlyList<Device> devices)
    {
        // Only null is rejected here; an empty list is accepted. The list is stored as given, not
        // copied, so later changes made by the caller show through.
        Devices = devices ?? throw new ArgumentNullException(nameof(devices));
    }

    /// <summary>
    /// Gets the list of device whose status shall be updated.
    /// </summary>
    public IReadOnlyList<Device> Devices { get; }
}
