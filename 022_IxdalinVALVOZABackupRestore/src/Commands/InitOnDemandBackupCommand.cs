/*
 * Starts an on-demand backup after checking the supplied password. The command requires a
 * non-blank password at construction. The handler validates it with the configuration service and
 * returns a bad-password failure without starting anything when the check fails. Otherwise it
 * bundles the password with the current user context, hands it to the action starter facade and
 * returns a model flagged true. Exceptions from validation, the user-context lookup or the start
 * call are logged and returned as a failure result.
 */
using MediatR;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Models.BackupRestore;
using Ixdalin.VALVOZA.Common.Facades;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.Ace.Authorization.Client.Services;
using Microsoft.Extensions.Logging;
using System.ComponentModel.DataAnnotations;
using FluentValidation;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

public sealed record InitOnDemandBackupCommand : IRequest<ResultModel<BackupRestoreOnDemandModel>>
{
  public InitOnDemandBackupCommand(string password)
  {
    ArgumentException.ThrowIfNullOrWhiteSpace(password);
    Password = password;
  }

  /// <summary>
  /// Required marks the property for data-annotation validation; the constructor already rejects
  /// blank values, so the property is never null.
  /// </summary>
  [Required] public string Password { get; }
}

internal sealed class InitOnDemandBackupCommandHandler : IRequestHandler<InitOnDemandBackupCommand, ResultModel<BackupRestoreOnDemandModel>>
{
  private readonly ILogger<InitOnDemandBackupCommandHandler> _logger;
  private readonly IUserContextProvider _userContextProvider;
  private readonly IBackupRestoreConfigurationService _backupRestoreConfigurationService;
  private readonly IActionStarterFacade _actionStarterFacade;

  public InitOnDemandBackupCommandHandler(ILogger<InitOnDemandBackupCommandHandler> logger,
                                          IUserContextProvider userContextProvider,
                                          IBackupRestoreConfigurationService backupRestoreConfigurationService,
                                          IActionStarterFacade actionStarterFacade)
  {
    _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    _userContextProvider = userContextProvider ?? throw new ArgumentNullException(nameof(userContextProvider));
    _backupRestoreConfigurationService = backupRestoreConfigurationService ?? throw new ArgumentNullException(nameof(backupRestoreConfigurationService));
    _actionStarterFacade = actionStarterFacade ?? throw new ArgumentNullException(nameof(actionStarterFacade));

  }

  /// <summary>
  /// The null check runs synchronously, so a null request throws immediately instead of being
  /// folded into a failure result.
  /// </summary>
  public Task<ResultModel<BackupRestoreOnDemandModel>> Handle(InitOnDemandBackupCommand request, CancellationToken cancellationToken)
  {
    if (request is null)
      throw new ArgumentNullException(nameof(request));

    _logger.LogInformation("Called Handle for {Handler}.", nameof(InitOnDemandBackupCommandHandler));

    return TriggerOnDemandBackupAsync(request, cancellationToken);
  }

  private async Task<ResultModel<BackupRestoreOnDemandModel>> TriggerOnDemandBackupAsync(InitOnDemandBackupCommand request, CancellationToken cancellationToken)
  {
    try
    {
      // Validation comes first, so a rejected password never reaches the facade and no backup is
      // started.
      if (!_backupRestoreConfigurationService.ValidatePassword(request.Password))
        return ResultModel<BackupRestoreOnDemandModel>.FailureModelResult(new BackupRestoreConfigurationBadPasswordException());

      // The bag carries both the password and who asked for the backup; the user context is read
      // fresh for each request.
      var backup = new BackupBag { Password = request.Password, UserContext = _userContextProvider.GetUserContext() };
      await _actionStarterFacade.StartBackupRestoreAsync(backup, cancellationToken);

      // The flag is always true on this path; success only means the start call returned without
      // throwing.
      return ResultModel<BackupRestoreOnDemandModel>.SuccessModelResult(new BackupRestoreOnDemandModel(true));
    }
    catch (Exception exception)
    {
      _logger.LogError(exception, "{Handler} failed.", nameof(InitOnDemandBackupCommandHandler));
      return ResultModel<BackupRestoreOnDemandModel>.FailureModelResult(exception);
    }
  }
}
