/*
 * Decides which panels need their multi device user ranges rewritten. The configured ranges are
 * turned into user IDs, each panel's stored ranges are expanded the same way, and the two sorted
 * sequences are compared. Any panel whose IDs differ gets an action carrying the full configured
 * ranges and that panel's range sync ID.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.Devices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.VALVOZA.Application.Synchronization.Determiners
{
    /// <summary>
    /// The <see cref="SynchronizationSetMultiDeviceUserRangeActionDeterminer"/> determines
    /// required actions to synchronize multi device user ranges between the
    /// application and the panel.
    /// </summary>
    internal sealed class SynchronizationSetMultiDeviceUserRangeActionDeterminer : ISynchronizationSetMultiDeviceUserRangeActionDeterminer
    {
        /// <inheritdoc/>
        public IReadOnlyList<SetMultiDeviceUserRangeAction> DetermineActions(IReadOnlyDictionary<Device, DeviceData> panelsCurrentData, IReadOnlyList<MultiUserRange> ranges)
        {
            if (ranges is null)
            {
                throw new ArgumentNullException(nameof(ranges));
            }

            var multiDeviceUserRangeActions = new List<SetMultiDeviceUserRangeAction>();

            var multiUserIdsForCurrentConfig = ranges.GetMultiUserIds();

            foreach (var panelData in panelsCurrentData)
            {
                var userIdsInPanel = GetMultiDeviceUserIds(panelData.Value.RangeData.UserIds);

                // Sorting both sides makes the comparison ignore how the IDs are split into
                // ranges, so panel entries 1→3 and 4→5 give the same sequence as a single 1→5
                // entry.
                var orderedMultiUserIdsForCurrentConfig = multiUserIdsForCurrentConfig.OrderBy(x => x);
                var orderedUserIdsInPanel = userIdsInPanel.OrderBy(x => x);
                var elementsAreEqual = orderedMultiUserIdsForCurrentConfig.SequenceEqual(orderedUserIdsInPanel);

                if (!elementsAreEqual)
                {
                    multiDeviceUserRangeActions.Add(new SetMultiDeviceUserRangeAction(panelData.Key, ranges, panelData.Value.RangeData.MultiDeviceUserRangeSyncID));
                }
            }

            return multiDeviceUserRangeActions;
        }

        /// <summary>
        /// Each entry maps a start ID to an optional end ID: a null end yields just the start,
        /// otherwise the range runs inclusively from start to end. For example key 10 with value 12
        /// gives count 12 - 10 + 1 = 3, producing 10, 11, 12. Distinct removes IDs repeated by
        /// overlapping entries.
        /// </summary>
        private static IReadOnlyList<int> GetMultiDeviceUserIds(Dictionary<uint, uint?> ranges)
        {
            return ranges.SelectMany(val =>
            {
                if (val.Value == null)
                {
                    return new int[] { (int)val.Key };
                }

                var from = val.Key;
                var to = val.Value - val.Key;

                return Enumerable.Range((int)from, (int)to!.Value + 1);
            })
            .Distinct()
            .ToList();
        }
    }
}
