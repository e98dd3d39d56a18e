/*
 * Builds the ordering for device list queries. OrderByCriteria passes the column and direction to
 * ApplyOrder, which picks the ascending or descending helper. Each helper maps the column to one
 * key selector over the device or its related values, such as the network address, product id and
 * group. The two helpers list the same columns and must stay in step when a column is added.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Models.Devices;
using System.Linq;

namespace Ixdalin.VALVOZA.Extensions
{
    internal static class DeviceQueryExtensions
    {
        public static IQueryable<Device> OrderByCriteria(this IQueryable<Device> query,
            DeviceOrderColumn criteria,
            SortingDirections direction)
        {
            return ApplyOrder(query, criteria, direction);
        }

        #region Private Methods

        private static IQueryable<Device> ApplyOrder(IQueryable<Device> query,
            DeviceOrderColumn criteria,
            SortingDirections direction)
        {
            // Any direction other than Ascending sorts descending, so an unset or unknown value
            // still yields a descending order.
            return direction switch
            {
                not SortingDirections.Ascending => SortDescending(query, criteria),
                _ => SortAscending(query, criteria)
            };
        }

        private static IQueryable<Device> SortAscending(IQueryable<Device> query,
            DeviceOrderColumn criteria)
        {
            // None orders by Id as the default key, and an unlisted column leaves the query
            // unordered rather than throwing. A device with no group sorts under an empty string,
            // so ungrouped devices come before every named group here.
            return criteria switch
            {
                DeviceOrderColumn.None => query.OrderBy(x => x.Id),
                DeviceOrderColumn.Name => query.OrderBy(x => x.Name),
                DeviceOrderColumn.Description => query.OrderBy(x => x.Description),
                DeviceOrderColumn.Username => query.OrderBy(x => x.Username),
                DeviceOrderColumn.IP => query.OrderBy(x => x.NetworkAddress.IPV4),
                DeviceOrderColumn.DeviceGroup => query.OrderBy(x => x.DeviceGroup != null ? x.DeviceGroup.Name : string.Empty),
                DeviceOrderColumn.CreationDate => query.OrderBy(d => d.CreationDate),
                DeviceOrderColumn.PanelId => query.OrderBy(x => x.ProductId.ProductId),
                _ => query,
            };
        }

        private static IQueryable<Device> SortDescending(IQueryable<Device> query,
            DeviceOrderColumn criteria)
        {
            // Mirrors the ascending helper key for key. Because of the empty-string fallback,
            // ungrouped devices land after every named group in this direction.
            return criteria switch
            {
                DeviceOrderColumn.None => query.OrderByDescending(x => x.Id),
                DeviceOrderColumn.Name => query.OrderByDescending(x => x.Name),
                DeviceOrderColumn.Description => query.OrderByDescending(x => x.Description),
                DeviceOrderColumn.Username => query.OrderByDescending(x => x.Username),
                DeviceOrderColumn.IP => query.OrderByDescending(x => x.NetworkAddress.IPV4),
                DeviceOrderColumn.DeviceGroup => query.OrderByDescending(x => x.DeviceGroup != null ? x.DeviceGroup.Name : string.Empty),
                DeviceOrderColumn.CreationDate => query.OrderByDescending(d => d.CreationDate),
                DeviceOrderColumn.PanelId => query.OrderByDescending(x => x.ProductId.ProductId),
                _ => query,
            };
        }
        #endregion
    }
}
