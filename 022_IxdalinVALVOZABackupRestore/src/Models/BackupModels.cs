using Ixdalin.VALVOZA.BackupRestore.Enums;
using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Models;

/// <summary>
/// Header written at the start of every backup file (serialized, encrypted only with the file itself).
/// </summary>
public sealed record BackupHeader(DateTimeOffset Date, string Version, bool IsAutomaticBackup, string? Username);

/// <summary>
/// A stored backup: its header, its file size in bytes and its file name.
/// </summary>
public sealed record BackupInformation(BackupHeader MetaData, ulong Size, string Name);

/// <summary>
/// Answer of an on-demand backup or restore: whether it was started.
/// </summary>
public sealed record BackupRestoreOnDemandModel(bool IsInProgress);

/// <summary>
/// Whether a backup or restore currently holds the lock, and which kind.
/// </summary>
public sealed record BackupRestoreIsRunningModel
{
    public bool IsRunning { get; init; }

    public BackupRestoreMode? RunningMode { get; init; }
}

/// <summary>
/// One entry of the backup/restore history as shown to the user.
/// </summary>
public sealed record BackupRestoreHistoryModel
{
    public Guid HistoryId { get; init; }

    public DateTimeOffset CreationTime { get; init; }

    public string? ActionType { get; init; }

    public string? ErrorLocalizationKey { get; init; }

    public string? ErrorMessage { get; init; }

    public bool Acknowledged { get; init; }

    public string? Username { get; init; }

    public byte[]? ConcurrencyToken { get; init; }

    public DateTimeOffset? BackupDate { get; init; }
}

/// <summary>
/// A page of the backup/restore history.
/// </summary>
public sealed record BackupRestoreHistoryListModel
{
    public List<BackupRestoreHistoryModel> History { get; init; } = new();

    public string? NextCursor { get; init; }

    public int TotalNumberOfRecords { get; init; }
}

/// <summary>
/// A page of stored backups.
/// </summary>
public sealed record BackupListModel
{
    public List<BackupInformation> Backups { get; init; } = new();

    public string? NextCursor { get; init; }

    public int TotalNumberOfRecords { get; init; }
}

/// <summary>
/// Sorting of the backup list; unset members mean "by date, no direction".
/// </summary>
public sealed record BackupSortOrder
{
    public BackupOrderColumn OrderColumn { get; init; }

    public SortingDirections SortingDirection { get; init; }
}

/// <summary>
/// Number of history entries the user has not acknowledged yet.
/// </summary>
public sealed record NumberOfUnacknowledgedHistoryEntries(int Count);
