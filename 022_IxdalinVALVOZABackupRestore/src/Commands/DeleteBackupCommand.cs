/*
 * Deletes a named backup through the backup service and maps the outcome to a result model. The
 * command refuses null, empty or whitespace names when it is built, so the handler passes the name
 * straight through. A BackupNotFoundException becomes a not-found failure, any other exception a
 * generic failure, and both are logged first.
 */
using MediatR;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.BackupRestore.Exceptions;
using Ixdalin.VALVOZA.BackupRestore.Services;
using Microsoft.Extensions.Logging;
using System.ComponentModel.DataAnnotations;
using FluentValidation;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

public sealed record DeleteBackupCommand : IRequest<ResultModel>
{
  public DeleteBackupCommand(string backupName)
  {
    // Throws ArgumentNullException for null and ArgumentException for empty or whitespace, so an
    // invalid command cannot be created.
    ArgumentException.ThrowIfNullOrWhiteSpace(backupName);
    BackupName = backupName;
  }

  [Required] public string BackupName { get; }
}

internal sealed class DeleteBackupCommandHandler : IRequestHandler<DeleteBackupCommand, ResultModel>
{
  private readonly ILogger<DeleteBackupCommandHandler> _logger;
  private readonly IBackupService _backupService;

  public DeleteBackupCommandHandler(ILogger<DeleteBackupCommandHandler> logger,
                                    IBackupService backupService)
  {
    _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    _backupService = backupService ?? throw new ArgumentNullException(nameof(backupService));
  }

  public async Task<ResultModel> Handle(DeleteBackupCommand request, CancellationToken cancellationToken)
  {
    if (request is null)
      throw new ArgumentNullException(nameof(request));

    _logger.LogInformation("Called Handle for {Handler}.", nameof(DeleteBackupCommandHandler));

    try
    {
      await _backupService.DeleteBackupAsync(request.BackupName, cancellationToken);
      return ResultModel.SuccessResult();
    }
    catch (BackupNotFoundException e)
    {
      // This catch comes before the general one so a missing backup is reported as not-found;
      // reversing the order would make it unreachable.
      _logger.LogError(e, "{Handler} failed.", nameof(DeleteBackupCommandHandler));
      return ResultModel.FailureResultNotFound(e);
    }
    catch (Exception e)
    {
      _logger.LogError(e, "{Handler} failed.", nameof(DeleteBackupCommandHandler));
      return ResultModel.FailureResult(e);
    }
  }
}
