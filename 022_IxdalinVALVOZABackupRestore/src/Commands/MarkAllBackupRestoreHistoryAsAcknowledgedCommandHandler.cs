/*
 * Handles the command to acknowledge backup and restore history in one call by delegating to the
 * history service's AcknowledgeAllAsync. The command carries no data, so the handler only checks
 * that it is not null, logs, and turns the service outcome into a ResultModel.
 */
using Ixdalin.VALVOZA.Common;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.Services;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;
internal sealed class MarkAllBackupRestoreHistoryAsAcknowledgedCommandHandler : IRequestHandler<MarkAllBackupRestoreHistoryAsAcknowledgedCommand, ResultModel>
{
    private readonly ILogger<MarkAllBackupRestoreHistoryAsAcknowledgedCommandHandler> _logger;
    private readonly IBackupRestoreHistoryService _service;

    public MarkAllBackupRestoreHistoryAsAcknowledgedCommandHandler(ILogger<MarkAllBackupRestoreHistoryAsAcknowledgedCommandHandler> logger,
                                                                   IBackupRestoreHistoryService service)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    /// <summary>
    /// Because this method is async, a null request faults the returned task with
    /// ArgumentNullException. The check sits outside the try block, so it is not converted to a
    /// failure result.
    /// </summary>
    public async Task<ResultModel> Handle(MarkAllBackupRestoreHistoryAsAcknowledgedCommand request, CancellationToken cancellationToken)
    {
        if (request == null)
        {
            throw new ArgumentNullException(nameof(request));
        }
        _logger.LogInformation("Called Handle for {Handler}.", nameof(MarkAllBackupRestoreHistoryAsAcknowledgedCommandHandler));

        try
        {
            await _service.AcknowledgeAllAsync(cancellationToken);
            return ResultModel.SuccessResult();
        }
        catch (Exception ex)
        {
            // Service errors, including any OperationCanceledException raised through the token,
            // are logged and returned as a failure result.
            _logger.LogError(ex, "{Handler} failed.", nameof(MarkAllBackupRestoreHistoryAsAcknowledgedCommandHandler));
            return ResultModel.FailureResult(ex, false);
        }
    }
}
