/*
 * Fetches one named backup as a stream and wraps it, with the requested name, in a download model
 * returned as a MediatR result. Once the fetch starts, no exception leaves the handler: a missing
 * backup becomes a logged not-found result, and any other error, cancellation included, becomes a
 * logged general failure.
 */
using Ixdalin.VALVOZA.BackupRestore.Exceptions;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.BackupRestore.Services;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;
using Microsoft.Extensions.Logging;
using System;

namespace Ixdalin.VALVOZA.BackupRestore.Queries;

internal sealed class GetBackupToDownloadQueryHandler : IRequestHandler<GetBackupToDownloadQuery, ResultModel<BackupDownloadModel>>
{
    private readonly ILogger<GetBackupToDownloadQueryHandler> _logger;
    private readonly IBackupService _backupService;

    public GetBackupToDownloadQueryHandler(ILogger<GetBackupToDownloadQueryHandler> logger, IBackupService backupService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _backupService = backupService ?? throw new ArgumentNullException(nameof(backupService));
    }

    public async Task<ResultModel<BackupDownloadModel>> Handle(GetBackupToDownloadQuery request, CancellationToken cancellationToken)
    {
        // Checked outside the try, so a null request faults the returned task instead of becoming
        // a failure result.
        if (request == null) throw new ArgumentNullException(nameof(request));

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetBackupToDownloadQueryHandler));

        try
        {
            // The stream is not disposed here; it passes into the model for the caller to read.
            var stream = await _backupService.GetBackupAsync(request.BackupName, cancellationToken);
            var model = new BackupDownloadModel(stream, request.BackupName);

            return ResultModel<BackupDownloadModel>.SuccessModelResult(model);
        }
        catch (BackupNotFoundException backupNotFoundException)
        {
            // This catch must stay before the general one, which would otherwise take the
            // not-found case and report it as a plain failure.
            _logger.LogError(backupNotFoundException, "{Handler} failed.", nameof(GetBackupToDownloadQueryHandler));

            return ResultModel<BackupDownloadModel>.FailureModelResultNotFound(backupNotFoundException);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "{Handler} failed.", nameof(GetBackupToDownloadQueryHandler));

            return ResultModel<BackupDownloadModel>.FailureModelResult(exception, false);
        }
    }
}
