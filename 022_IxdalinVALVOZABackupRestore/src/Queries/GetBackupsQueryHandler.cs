/*
 * Lists backups one page at a time. It loads every backup entry, narrows them by creation time,
 * username search text and backup type, and sorts them by the requested column and direction. It
 * then counts the filtered set and takes the page that the decoded cursor names. The filters are
 * chained as IQueryable steps, so they only run when the count and the page are enumerated. A
 * missing backup/restore configuration yields an empty success, and any other error yields a
 * logged failure.
 */
using Ixdalin.VALVOZA.BackupRestore.Exceptions;
using Ixdalin.VALVOZA.BackupRestore.Extensions;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.BackupRestore.Services;
using Ixdalin.VALVOZA.Common.Extensions;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;

namespace Ixdalin.VALVOZA.BackupRestore.Queries;

internal sealed class GetBackupsQueryHandler : IRequestHandler<GetBackupsQuery, ResultModel<BackupListModel>>
{
    private readonly ILogger<GetBackupsQueryHandler> _logger;
    private readonly IBackupService _backupService;

    private readonly ICursorService _cursor;

    public GetBackupsQueryHandler(ILogger<GetBackupsQueryHandler> logger, IBackupService backupService, ICursorService cursor)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _backupService = backupService ?? throw new ArgumentNullException(nameof(backupService));
        _cursor = cursor ?? throw new ArgumentNullException(nameof(cursor));
    }

    public async Task<ResultModel<BackupListModel>> Handle(GetBackupsQuery request, CancellationToken cancellationToken)
    {
        if (request == null) throw new ArgumentNullException(nameof(request));

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetBackupsQueryHandler));

        try
        {
            // The cursor decodes into a page index and a page size, and both are used again below
            // for paging and for building the next cursor.
            var (index, count) = _cursor.Decode(request.NextCursor!);
            // Without a sort order, the criteria fall back to None and the direction to null.
            var orderCriteria = request.SortOrder?.OrderColumn ?? BackupOrderColumn.None;
            SortingDirections? orderDirection = request.SortOrder?.SortingDirection;
            var orderedBackups = ApplyBackupTypeFilter(
                                    ApplySearchStringFilter(
                                        ApplyCreationTimeFilter((await _backupService.GetBackupsAsync(cancellationToken)).AsQueryable(), request.BackupCreationTimeFilter),
                                        request.Search),
                                    request.BackupTypeFilter)
                                    .OrderByCriteria(orderCriteria, orderDirection);
            // Counted before paging, so the total covers every entry that passed the filters, not
            // just this page.
            var totalRecords = orderedBackups.Count();

            var result = orderedBackups.Paging((index, count)).ToList();

            // A full page, such as 10 entries for a count of 10, gets a cursor for index + 1; a
            // shorter page, say 7 entries, gets null, which marks the last page.
            return ResultModel<BackupListModel>.SuccessModelResult(new BackupListModel
            {
                Backups = result,
                NextCursor = result.Count == count ? _cursor.Encode(index + 1) : null,
                TotalNumberOfRecords = totalRecords
            });
        }
        catch (BackupRestoreConfigurationNotFoundException exception)
        {
            _logger.LogError(exception, "{Handler} failed.", nameof(GetBackupsQueryHandler));

            // A missing configuration is reported as a success with an unfilled list, so callers
            // see no backups rather than an error.
            return ResultModel<BackupListModel>.SuccessModelResult(new BackupListModel());
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "{Handler} failed.", nameof(GetBackupsQueryHandler));

            return ResultModel<BackupListModel>.FailureModelResult(exception, false);
        }
    }

    /// <summary>
    /// Both bounds are inclusive and each is optional; with only From set, entries from that date
    /// onward are kept.
    /// </summary>
    private static IQueryable<BackupInformation> ApplyCreationTimeFilter(IQueryable<BackupInformation> query, BackupCreationTimeFilter filter)
    {
        if (filter == null)
        {
            return query;
        }

        if (filter.From.HasValue)
        {
            query = query.Where(x => x.MetaData.Date >= filter.From.Value);
        }

        if (filter.Until.HasValue)
        {
            query = query.Where(x => x.MetaData.Date <= filter.Until.Value);
        }

        return query;
    }

    private static IQueryable<BackupInformation> ApplySearchStringFilter(IQueryable<BackupInformation> list, string filter)
    {
        // Null, empty or whitespace-only search text leaves the list unfiltered; otherwise an
        // entry stays when its username contains the text.
        return string.IsNullOrWhiteSpace(filter) ? list : list.Where(x => x.MetaData.Username.Contains(filter));
    }

    private static IQueryable<BackupInformation> ApplyBackupTypeFilter(IQueryable<BackupInformation> query, BackupTypeFilter backupTypeFilter)
    {
        // When both types are selected, nothing is narrowed. Otherwise only Automatic decides:
        // true keeps automatic backups and false keeps non-automatic ones, whatever OnDemand says.
        if (backupTypeFilter == null || backupTypeFilter.OnDemand && backupTypeFilter.Automatic)
        {
            return query;
        }

        return query.Where(x => x.MetaData.IsAutomaticBackup.Equals(backupTypeFilter.Automatic));
    }
}
