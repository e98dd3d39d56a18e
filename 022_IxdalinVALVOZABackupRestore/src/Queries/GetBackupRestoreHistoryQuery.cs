/*
 * Serves one page of backup/restore history through MediatR. The handler decodes the request's
 * cursor into a page index and page size and skips page times size records. It then fetches that
 * page and the overall record count from the history service and maps the entries into
 * BackupRestoreHistoryListModel. A cursor for the following page is encoded only when the page
 * came back full. Any exception, including a cursor that fails to decode, becomes a failure
 * result.
 */
using AutoMapper;
using JetBrains.Annotations;
using MediatR;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Services;

namespace Ixdalin.VALVOZA.BackupRestore.Queries;

/// <summary>
/// Represents a request to get the list of backups/restores
/// </summary>
public sealed record GetBackupRestoreHistoryQuery : IRequest<ResultModel<BackupRestoreHistoryListModel>>
{
    /// <summary>
    /// A cursor is required, so a null one fails here and the handler always has something to
    /// decode.
    /// </summary>
    public GetBackupRestoreHistoryQuery(NextCursor nextCursor)
    {
        NextCursor = nextCursor ?? throw new ArgumentNullException(nameof(nextCursor));
    }

    /// <summary>
    /// The cursor.
    /// </summary>
    [UsedImplicitly]
    public NextCursor NextCursor { get; }
}

internal sealed class GetBackupRestoreHistoryQueryHandler : IRequestHandler<GetBackupRestoreHistoryQuery, ResultModel<BackupRestoreHistoryListModel>>
{
    private readonly ILogger<GetBackupRestoreHistoryQueryHandler> _logger;
    private readonly IBackupRestoreHistoryService _historyService;
    private readonly ICursorService _cursor;
    private readonly IMapper _mapper;

    public GetBackupRestoreHistoryQueryHandler(ILogger<GetBackupRestoreHistoryQueryHandler> logger, IBackupRestoreHistoryService historyService, ICursorService cursor, IMapper mapper)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _historyService = historyService ?? throw new ArgumentNullException(nameof(historyService));
        _cursor = cursor ?? throw new ArgumentNullException(nameof(cursor));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    public async Task<ResultModel<BackupRestoreHistoryListModel>> Handle(GetBackupRestoreHistoryQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetBackupRestoreHistoryQueryHandler));

        try
        {
            var (cursorPage, cursorPageSize) = _cursor.Decode(request.NextCursor);
            // Pages are counted from the decoded index, so page 2 with size 25 skips 50 records
            // and returns records 51 to 75.
            var numberOfRecordsToSkip = cursorPage * cursorPageSize;

            var results = await _historyService.GetAsync(numberOfRecordsToSkip, cursorPageSize, cancellationToken);
            // The total comes from a separate call and does not depend on the cursor, so every
            // page reports the same overall count.
            var totalNumberOfRecords = await _historyService.GetTotalNumberOfRecordsAsync(cancellationToken);

            // A page exactly as long as the page size gets a cursor for page + 1, and a shorter
            // page gets null to mark the end. With 50 records and size 25, page 1 is full and gets
            // a cursor, and page 2 then returns no records and a null cursor.
            return ResultModel<BackupRestoreHistoryListModel>.SuccessModelResult(new BackupRestoreHistoryListModel()
            {
                History = _mapper.Map<List<BackupRestoreHistoryModel>>(results),
                NextCursor = results.Count == cursorPageSize ? _cursor.Encode(cursorPage + 1) : null,
                TotalNumberOfRecords = totalNumberOfRecords
            });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(GetBackupRestoreHistoryQueryHandler));
            // Failures, whether from decoding, fetching or mapping, are logged and returned as a
            // failure result rather than rethrown.
            return ResultModel<BackupRestoreHistoryListModel>.FailureModelResult(ex);
        }
    }
}
