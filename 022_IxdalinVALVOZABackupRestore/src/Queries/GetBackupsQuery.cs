/*
 * Defines a MediatR request that asks for a list of backups, answered with a ResultModel wrapping
 * a BackupListModel, plus the optional creation-time and backup-type filter records it carries.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Queries;

public sealed record GetBackupsQuery : IRequest<ResultModel<BackupListModel>>
{
    public string? Search { get; init; }

    public BackupCreationTimeFilter? BackupCreationTimeFilter { get; init; }

    public BackupTypeFilter? BackupTypeFilter { get; init; }
    
    /// <summary>
    /// This member is not nullable, unlike the others, so a query that leaves it unset gets its
    /// type's default value.
    /// </summary>
    public BackupSortOrder SortOrder { get; init; }
    
    public NextCursor? NextCursor { get; init; }
}

public sealed record BackupCreationTimeFilter
{
    public DateTime? From { get; init; }
    
    public DateTime? Until { get; init; }
}

public sealed record BackupTypeFilter
{
    public bool OnDemand { get; init; }

    public bool Automatic { get; init; }
}
