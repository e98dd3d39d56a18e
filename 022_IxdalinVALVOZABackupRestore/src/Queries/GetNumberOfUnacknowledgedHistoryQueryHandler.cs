/*
 * Answers with the number of unacknowledged backup/restore history entries. It asks the history
 * service synchronously and wraps the number in a success result inside a completed task. Any
 * exception from the service is logged and returned as a failure result in a completed task, so
 * callers never get a faulted task from it.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.Services;
using MediatR;
using Microsoft.Extensions.Logging;
using System;

namespace Ixdalin.VALVOZA.BackupRestore.Queries;

internal sealed class GetNumberOfUnacknowledgedHistoryQueryHandler : IRequestHandler<GetNumberOfUnacknowledgedHistoryQuery, ResultModel<NumberOfUnacknowledgedHistoryEntries>>
{
    private readonly ILogger<GetNumberOfUnacknowledgedHistoryQueryHandler> _logger;
    private readonly IBackupRestoreHistoryService _backupRestoreHistoryService;

    public GetNumberOfUnacknowledgedHistoryQueryHandler(ILogger<GetNumberOfUnacknowledgedHistoryQueryHandler> logger, IBackupRestoreHistoryService backupRestoreHistoryService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _backupRestoreHistoryService = backupRestoreHistoryService ?? throw new ArgumentNullException(nameof(backupRestoreHistoryService));
    }

    public Task<ResultModel<NumberOfUnacknowledgedHistoryEntries>> Handle(GetNumberOfUnacknowledgedHistoryQuery request, CancellationToken cancellationToken)
    {
        // This method is not async, so a null request throws straight to the caller rather than
        // through the task.
        if (request == null) throw new ArgumentNullException(nameof(request));

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetNumberOfUnacknowledgedHistoryQueryHandler));

        try
        {
            // The cancellation token is not used; the count is read in one synchronous call.
            return Task.FromResult(ResultModel<NumberOfUnacknowledgedHistoryEntries>.SuccessModelResult(new NumberOfUnacknowledgedHistoryEntries(_backupRestoreHistoryService.NumberOfUnacknowledged())));
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "{Handler} failed.", nameof(GetNumberOfUnacknowledgedHistoryQueryHandler));

            return Task.FromResult(ResultModel<NumberOfUnacknowledgedHistoryEntries>.FailureModelResult(exception, false));
        }
    }
}
