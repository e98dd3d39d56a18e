using System;
using System.Collections.Generic;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Models.Devices;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands;

/// <summary>This command object carries the data used to
/// automatically assign devices to service order based on the panel currently open cases.</summary>
sealed record CreateAutomaticDeviceAssignmentsCommand : IRequest<IEnumerable<DeviceAssignment>>
{
    public CreateAutomaticDeviceAssignmentsCommand(IReadOnlyDictionary<Device, DeviceData> panelsCurrentData)
    {
        // A null map is rejected here, so handlers can read PanelsCurrentData without a null
        // check; an empty map is still accepted.
        PanelsCurrentData = panelsCurrentData ?? throw new ArgumentNullException(nameof(panelsCurrentData));
    }

    /// <summary>
    /// Record equality compares this dictionary by reference, not by its entries.
    /// </summary>
    public IReadOnlyDictionary<Device, DeviceData> PanelsCurrentData { get; }
}
