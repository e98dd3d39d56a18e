/*
 * Handles a partial update of the backup configuration. It first rejects a custom backup folder
 * that IFileService reports as missing. It then sends the folder settings, backup interval,
 * retention interval and concurrency token to the configuration service, and maps the updated
 * configuration back to a BackupConfigurationModel with AutoMapper. Every exception after the null
 * check is logged and returned as a failure result.
 */
using AutoMapper;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common;
using Ixdalin.VALVOZA.Common.Exceptions;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Services;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

internal sealed class PatchBackupConfigurationCommandHandler : IRequestHandler<PatchBackupConfigurationCommand, ResultModel<BackupConfigurationModel>>
{
    private readonly ILogger<PatchBackupConfigurationCommandHandler> _logger;
    private readonly IMapper _mapper;
    private readonly IBackupRestoreConfigurationService _configurationService;
    private readonly IFileService _fileService;

    public PatchBackupConfigurationCommandHandler(ILogger<PatchBackupConfigurationCommandHandler> logger,
                                                  IMapper mapper,
                                                  IBackupRestoreConfigurationService configurationService,
                                                  IFileService fileService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        _configurationService = configurationService ?? throw new ArgumentNullException(nameof(configurationService));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
    }

    public async Task<ResultModel<BackupConfigurationModel>> Handle(PatchBackupConfigurationCommand request, CancellationToken cancellationToken)
    {
        // This check runs before the try block, so a null request faults the returned task instead
        // of becoming a failure result.
        ArgumentNullException.ThrowIfNull(request, nameof(request));
        _logger.LogInformation("Called Handle for {Handler}.", nameof(PatchBackupConfigurationCommandHandler));

        try
        {
            // A null or empty folder skips the existence check and goes straight to the update.
            // For example, CustomBackupFolder "" with IsCustomBackupFolder true is still passed
            // on. A non-empty path that the file service does not find returns a
            // BackupRestoreUnauthorizedAccessException failure before any update is made.
            if (!string.IsNullOrEmpty(request.CustomBackupFolder) && !_fileService.ExistsPath(request.CustomBackupFolder))
            {
                return ResultModel<BackupConfigurationModel>.FailureModelResult(new BackupRestoreUnauthorizedAccessException(), false);                
            }

            var result = await _configurationService.UpdateAsync(request.IsCustomBackupFolder, request.CustomBackupFolder, request.BackupInterval,
                                                                 request.RetentionPolicyInterval, request.ConcurrencyToken, cancellationToken);
            // The configuration returned by the service is mapped, not the request, so the caller
            // sees what the service produced after the update.
            return ResultModel<BackupConfigurationModel>.SuccessModelResult(_mapper.Map<BackupConfigurationModel>(result));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(PatchBackupConfigurationCommandHandler));
            return ResultModel<BackupConfigurationModel>.FailureModelResult(ex, false);
        }

    }
}
