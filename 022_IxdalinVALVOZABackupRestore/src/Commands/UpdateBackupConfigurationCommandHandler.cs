/*
 * Handles the command that replaces the backup configuration. A non-empty custom backup folder
 * must exist according to the file service. If it does not, a
 * BackupRestoreUnauthorizedAccessException failure is returned and nothing is updated. Otherwise
 * the request is mapped to a BackupConfiguration and passed to the configuration service with the
 * caller's concurrency token. Any exception inside the try block is logged and returned as a
 * failure result.
 */
using AutoMapper;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Exceptions;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

internal sealed class UpdateBackupConfigurationCommandHandler : IRequestHandler<UpdateBackupConfigurationCommand, ResultModel<BackupConfigurationModel>>
{
    private readonly ILogger<UpdateBackupConfigurationCommandHandler> _logger;
    private readonly IMapper _mapper;
    private readonly IBackupRestoreConfigurationService _configurationService;
    private readonly IFileService _fileService;

    public UpdateBackupConfigurationCommandHandler(ILogger<UpdateBackupConfigurationCommandHandler> logger,
                                                   IMapper mapper,
                                                   IBackupRestoreConfigurationService configurationService,
                                                   IFileService fileService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        _configurationService = configurationService ?? throw new ArgumentNullException(nameof(configurationService));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
    }

    public async Task<ResultModel<BackupConfigurationModel>> Handle(UpdateBackupConfigurationCommand request, CancellationToken cancellationToken)
    {
        // A null request throws before the try block, so the caller gets an exception rather than
        // a failure result.
        if (request == null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(UpdateBackupConfigurationCommand));

        try
        {
            // A null or empty folder skips the existence check, so for example an empty string
            // goes straight to the update.
            if (!string.IsNullOrEmpty(request.CustomBackupFolder) && !IsAccessible(request.CustomBackupFolder))
            {
                return ResultModel<BackupConfigurationModel>.FailureModelResult(new BackupRestoreUnauthorizedAccessException());
            }
            
            var config = _mapper.Map<BackupConfiguration>(request);
            var result = await _configurationService.UpdateAsync(config, request.ConcurrencyToken, cancellationToken);

            // The response model is built from the submitted config, not from the service's
            // returned configuration; only the concurrency token is taken from the service's
            // answer.
            return ResultModel<BackupConfigurationModel>.SuccessModelResult(_mapper.Map<BackupConfigurationModel>((config, result.concurrencyToken)));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(UpdateBackupConfigurationCommandHandler));

            return ResultModel<BackupConfigurationModel>.FailureModelResult(ex);
        }
    }

    private bool IsAccessible(string path)
    {
        return _fileService.ExistsPath(path);
    }
}
