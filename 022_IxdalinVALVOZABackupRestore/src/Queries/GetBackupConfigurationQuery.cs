/*
 * Answers a MediatR query for the stored backup configuration. The handler reads it from the
 * configuration service, maps it with AutoMapper to BackupConfigurationModel and wraps it in a
 * success result. A missing configuration is logged but still answered as success with a
 * default-constructed model. Any other exception is logged and returned as a failure result rather
 * than thrown, while a null request throws.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;
using Ixdalin.VALVOZA.Domain.Services;

namespace Ixdalin.VALVOZA.BackupRestore.Queries;

/// <summary>
/// Represents a request to get the current backup configuration
/// </summary>
[EmptyMediatorRequest]
public sealed record GetBackupConfigurationQuery : IRequest<ResultModel<BackupConfigurationModel>>
{
}

internal sealed class GetBackupConfigurationQueryHandler : IRequestHandler<GetBackupConfigurationQuery, ResultModel<BackupConfigurationModel>>
{
    private readonly ILogger<GetBackupConfigurationQueryHandler> _logger;
    private readonly IMapper _mapper;
    private readonly IBackupRestoreConfigurationService _configurationService;

    /// <summary>
    /// Null dependencies fail when the handler is constructed, so Handle can use every field
    /// without checks.
    /// </summary>
    public GetBackupConfigurationQueryHandler(ILogger<GetBackupConfigurationQueryHandler> logger, IMapper mapper, IBackupRestoreConfigurationService configurationService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        _configurationService = configurationService ?? throw new ArgumentNullException(nameof(configurationService));
    }

    public async Task<ResultModel<BackupConfigurationModel>> Handle(GetBackupConfigurationQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetBackupConfigurationQuery));

        try
        {
            var configuration = await _configurationService.GetAsync(cancellationToken, false);
            return ResultModel<BackupConfigurationModel>.SuccessModelResult(_mapper.Map<BackupConfigurationModel>(configuration));
        }
        catch (BackupRestoreConfigurationNotFoundException ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(GetBackupConfigurationQueryHandler));
            // Not-found is reported as success carrying a new default model, so callers see an
            // empty configuration instead of an error; this catch sits before the general one, as
            // C# requires for the more specific type.
            return ResultModel<BackupConfigurationModel>.SuccessModelResult(new BackupConfigurationModel());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(GetBackupConfigurationQueryHandler));
            // Every other exception, cancellation included, is turned into a failure result
            // carrying the exception, so nothing thrown inside the try reaches the mediator
            // pipeline.
            return ResultModel<BackupConfigurationModel>.FailureModelResult(ex);
        }
    }
}
