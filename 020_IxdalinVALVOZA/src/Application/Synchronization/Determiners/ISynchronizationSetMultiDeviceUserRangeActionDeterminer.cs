namespace Ixdalin.VALVOZA.Application.Synchronization.Determiners;

using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Models.Devices;
using System.Collections.Generic;

/// <summary>
/// Turns the current data read from each panel and the desired ranges into the set of range actions
/// to apply, so only panels whose ranges differ need a write.
/// </summary>
internal interface ISynchronizationSetMultiDeviceUserRangeActionDeterminer
{
    /// <summary>
    /// Determines the required actions to take for panels.
    /// </summary>
    /// <param name="panelsCurrentData">A collection of the actual information about panels.</param>
    /// <param name="ranges">A collection of desired synchronization ranges for panels.</param>
    /// <returns>A collection of actions to take.</returns>
    IReadOnlyList<SetMultiDeviceUserRangeAction> DetermineActions(
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        IReadOnlyList<MultiUserRange> ranges);
}
