/*
 * Compares each panel's configured multi-user IDs with the expected ranges. Every panel whose ID
 * set differs gets an action that sets the expected ranges, together with that panel's current
 * range sync ID. Panels that already match get no action.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Synchronization.Extensions;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

/// <summary>
/// Defines the <see cref="SynchronizationSetMultiDeviceUserRangeActionDeterminer" />
/// </summary>
internal sealed class SynchronizationSetMultiDeviceUserRangeActionDeterminer : ISynchronizationSetMultiDeviceUserRangeActionDeterminer
{
    /// <summary>
    /// The DetermineActions
    /// </summary>
    /// <param name="panelsCurrentData">The panelsCurrentData<see cref="IReadOnlyDictionary{Device, DeviceData}"/></param>
    /// <param name="ranges">The ranges<see cref="IReadOnlyList{MultiUserRange}"/></param>
    /// <returns>The <see cref="IReadOnlyList{SetMultiDeviceUserRangeAction}"/></returns>
    public IReadOnlyList<SetMultiDeviceUserRangeAction> DetermineActions(IReadOnlyDictionary<Device, DeviceData> panelsCurrentData, IReadOnlyList<MultiUserRange> ranges)
    {
        // Only the expected ranges are checked for null. An empty panel dictionary simply yields
        // no actions.
        ArgumentNullException.ThrowIfNull(ranges);

        var actions = new List<SetMultiDeviceUserRangeAction>();

        var panelMultiDeviceUserIds = ranges.GetMultiUserIds();

        foreach (KeyValuePair<Device, DeviceData> panel in panelsCurrentData)
        {
            // Both sides are sorted before SequenceEqual, so order does not matter but counts do.
            // The panel side is de-duplicated, while the expected side is not de-duplicated here.
            var multiDeviceUserIdsInMam = GetMultiDeviceUserIds(panel.Value.RangeData.UserIds)
                .OrderBy(x => x);
            var areRangesTheSame = panelMultiDeviceUserIds.OrderBy(x => x)
                .SequenceEqual(multiDeviceUserIdsInMam);

            if (areRangesTheSame == false)
            {
                actions.Add(new SetMultiDeviceUserRangeAction(panel.Key, ranges, panel.Value.RangeData.MultiDeviceUserRangeSyncID));
            }
        }

        return actions;
    }

    /// <summary>
    /// Each entry maps a start ID to an optional inclusive end, and a null end stands for the
    /// single ID. Example: {10: 12, 20: null} expands to 10, 11, 12 and 20, and overlapping entries
    /// collapse through Distinct.
    /// </summary>
    private static List<int> GetMultiDeviceUserIds(Dictionary<uint, uint?> ranges)
    {
        return ranges
            .SelectMany(val => val.Value == null ? new[] { (int)val.Key } : Enumerable.Range((int)val.Key, (int)(val.Value.Value - val.Key) + 1))
            .Distinct()
            .ToList();
    }
}
