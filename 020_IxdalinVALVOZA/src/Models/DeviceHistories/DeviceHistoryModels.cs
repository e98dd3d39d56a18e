/*
 * Carries one page of device history entries, each with its creation time, action type and error
 * details, plus a next-page cursor and the total record count.
 */
namespace Ixdalin.VALVOZA.Models.DeviceHistories;

public sealed record DeviceHistoryListModel
{
    public List<DeviceHistoryModel> History { get; init; } = [];
    public string? NextCursor { get; init; }
    public int TotalNumberOfRecords { get; init; }
}

public sealed class DeviceHistoryModel
{
    public DateTimeOffset CreationTime { get; init; }
    public string ActionType { get; init; }
    public string ErrorType { get; init; }
    public string ErrorLocalizationKey { get; init; }
    public string ErrorMessage { get; init; }
}
