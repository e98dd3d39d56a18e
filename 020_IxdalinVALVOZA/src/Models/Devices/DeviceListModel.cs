/*
 * One page of device configurations, with a next-page cursor and total record count.
 */
namespace Ixdalin.VALVOZA.Models.Devices;

public sealed record DeviceListModel
{
    public List<DeviceConfig> Devices { get; init; } = [];
    public string? NextCursor { get; init; }
    public int TotalNumberOfRecords { get; init; }
}
