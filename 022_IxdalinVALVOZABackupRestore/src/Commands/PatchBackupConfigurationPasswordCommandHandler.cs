/*
 * Handles the MediatR command that changes the backup configuration password. The configuration
 * service updates the password with the caller's concurrency token, and the configuration it
 * returns is mapped to a BackupConfigurationModel. Any exception thrown by the update or the
 * mapping is logged and returned as a failure result instead of propagating.
 */
using AutoMapper;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.Services;
using MediatR;
using Microsoft.Extensions.Logging;
using static Ixdalin.VALVOZA.BackupRestore.Constants;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

internal sealed class PatchBackupConfigurationPasswordCommandHandler : IRequestHandler<PatchBackupConfigurationPasswordCommand, ResultModel<BackupConfigurationModel>>
{
    private readonly ILogger<PatchBackupConfigurationPasswordCommandHandler> _logger;
    private readonly IMapper _mapper;
    private readonly IBackupRestoreConfigurationService _configurationService;

    public PatchBackupConfigurationPasswordCommandHandler(ILogger<PatchBackupConfigurationPasswordCommandHandler> logger, IMapper mapper, IBackupRestoreConfigurationService configurationService)
    {
        // Each dependency is checked here, so a missing registration fails when the handler is
        // constructed rather than on the first request.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        _configurationService = configurationService ?? throw new ArgumentNullException(nameof(configurationService));
    }

    public async Task<ResultModel<BackupConfigurationModel>> Handle(PatchBackupConfigurationPasswordCommand request, CancellationToken cancellationToken)
    {
        // A null request throws here, before the try block, so it reaches the caller as an
        // exception rather than as a failure result.
        ArgumentNullException.ThrowIfNull(request);

        _logger.LogInformation("Called Handle for {Handler}.", nameof(PatchBackupConfigurationPasswordCommandHandler));

        try
        {
            var result = await _configurationService.UpdateAsync(request.Password, request.ConcurrencyToken, cancellationToken);

            return ResultModel<BackupConfigurationModel>.SuccessModelResult(_mapper.Map<BackupConfigurationModel>(result));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(PatchBackupConfigurationPasswordCommandHandler));

            return ResultModel<BackupConfigurationModel>.FailureModelResult(ex);
        }
    }
}
