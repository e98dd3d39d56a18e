using System;
using System.Collections.Generic;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

/// <summary>
/// Represents the command to create automatic device assignments.
/// </summary>
internal sealed record CreateAutomaticDeviceAssignmentsCommand : IRequest<IEnumerable<DeviceAssignment>>
{
    /// <summary>
    /// Creates the command.
    /// </summary>
    /// <param name="panelsCurrentData">
    /// The information to use in the command execution. It is a read-only dictionary where:
    /// <list type="bullet">
    /// <item><description><b>Key</b>: represents the persistence data of a panel of <see cref="Device"/> type.</description></item>
    /// <item><description><b>Value</b>: corresponds to the current panel data.</description></item>
    /// </list>
    /// </param>
    public CreateAutomaticDeviceAssignmentsCommand(IReadOnlyDictionary<Device, DeviceData> panelsCurrentData)
    {
        // Only null is rejected, so an empty dictionary still makes a valid command. Throwing here
        // reports the error where the command is built rather than when it is handled. The
        // dictionary is stored as given, not copied, so later changes made through a mutable
        // instance show up in the command.
        PanelsCurrentData = panelsCurrentData
            ?? throw new ArgumentNullException(nameof(panelsCurrentData));
    }

    /// <summary>
    /// The information to use in the command execution. It is a read-only dictionary where:
    /// <list type="bullet">
    /// <item><description><b>Key</b>: represents the persistence data of a panel of <see cref="Device"/> type.</description></item>
    /// <item><description><b>Value</b>: corresponds to the current panel data.</description></item>
    /// </list>
    /// </summary>
    public IReadOnlyDictionary<Device, DeviceData> PanelsCurrentData { get; }
}
