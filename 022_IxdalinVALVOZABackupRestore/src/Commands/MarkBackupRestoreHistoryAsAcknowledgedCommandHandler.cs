/*
 * Handles the command to acknowledge a single backup or restore history entry, identified by
 * HistoryId, by passing that id and the request's concurrency token to the history service. Around
 * that call the handler adds null checking, logging, and translation of any service exception into
 * a failure ResultModel.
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
internal sealed class MarkBackupRestoreHistoryAsAcknowledgedCommandHandler : IRequestHandler<MarkBackupRestoreHistoryAsAcknowledgedCommand, ResultModel>
{
    private readonly ILogger<MarkBackupRestoreHistoryAsAcknowledgedCommandHandler> _logger;
    private readonly IBackupRestoreHistoryService _service;

    public MarkBackupRestoreHistoryAsAcknowledgedCommandHandler(ILogger<MarkBackupRestoreHistoryAsAcknowledgedCommandHandler> logger,
                                                                IBackupRestoreHistoryService service)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    public async Task<ResultModel> Handle(MarkBackupRestoreHistoryAsAcknowledgedCommand request, CancellationToken cancellationToken)
    {
        if (request == null)
        {
            // Handle is async and this check sits outside the try block. A null request therefore
            // faults the returned task instead of producing a failure result.
            throw new ArgumentNullException(nameof(request));
        }
        _logger.LogInformation("Called Handle for {Handler}.", nameof(MarkBackupRestoreHistoryAsAcknowledgedCommandHandler));

        try
        {
            // The ConcurrencyToken is passed through unchanged. Whatever the service does with a
            // stale or mismatched token reaches this handler only as an exception, which becomes a
            // failure result.
            await _service.AcknowledgeAsync(request.HistoryId, request.ConcurrencyToken, cancellationToken);
            return ResultModel.SuccessResult();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(MarkBackupRestoreHistoryAsAcknowledgedCommandHandler));
            return ResultModel.FailureResult(ex, false);
        }
    }
}
