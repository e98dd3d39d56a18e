/*
 * Handles a MediatR request that cancels whichever backup or restore is currently running. The
 * handler first asks the shared lock whether anything is running and returns a not-ongoing failure
 * if not. Otherwise it reads the current mode from shared state, publishes a matching
 * cancellation-request notification carrying the caller's user context, and only then calls Cancel
 * on the lock. Exceptions, including any from publishing, are logged and returned as a failure
 * result; only a null request throws.
 */
using MediatR;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.BackupRestore.Enums;
using Ixdalin.VALVOZA.BackupRestore.Events;
using Ixdalin.VALVOZA.BackupRestore.Exceptions;
using Ixdalin.VALVOZA.BackupRestore.Services;
using Ixdalin.Ace.Authorization.Client.Services;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

/// <summary>
/// The command carries no data; the handler takes everything it needs from injected services.
/// </summary>
[EmptyMediatorRequest]
public sealed record CancelOngoingBackupRestoreCommand : IRequest<ResultModel>
{
}

internal sealed class CancelOngoingBackupRestoreCommandHandler : IRequestHandler<CancelOngoingBackupRestoreCommand, ResultModel>
{
  private readonly ILogger<CancelOngoingBackupRestoreCommandHandler> _logger;
  private readonly IBackupRestoreLock _lock;
  private readonly IUserContextProvider _userContextProvider;
  private readonly IBackupRestoreState _state;
  private readonly IMediator _mediator;

  public CancelOngoingBackupRestoreCommandHandler(ILogger<CancelOngoingBackupRestoreCommandHandler> logger,
                                                  IBackupRestoreLock backupRestoreLock,
                                                  IUserContextProvider userContextProvider,
                                                  IBackupRestoreState backupRestoreState,
                                                  IMediator mediator)
  {
    _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    _lock = backupRestoreLock ?? throw new ArgumentNullException(nameof(backupRestoreLock));
    _userContextProvider = userContextProvider ?? throw new ArgumentNullException(nameof(userContextProvider));
    _state = backupRestoreState ?? throw new ArgumentNullException(nameof(backupRestoreState));
    _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
  }

  /// <summary>
  /// The null check runs before the async work starts, so a null request throws at once instead of
  /// becoming a failed result.
  /// </summary>
  public Task<ResultModel> Handle(CancelOngoingBackupRestoreCommand request, CancellationToken cancellationToken)
  {
    if (request is null)
      throw new ArgumentNullException(nameof(request));

    _logger.LogInformation("Called Handle for {Handler}.", nameof(CancelOngoingBackupRestoreCommandHandler));

    return CancelOnDemandBackupAsync(cancellationToken);
  }
  
  private async Task<ResultModel> CancelOnDemandBackupAsync(CancellationToken cancellationToken)
  {
    try
    {
      // When the lock reports nothing running, nothing is published or cancelled and the caller
      // gets a failure rather than a silent success.
      if (!_lock.IsRunning)
        return ResultModel.FailureResult(new BackupRestoreNotOngoingException());

      var userContext = _userContextProvider.GetUserContext();

      // Backup and OnDemandBackup both map to the backup cancellation event with OnDemand left
      // false; any other mode yields null, so nothing is published but the lock is still
      // cancelled.
      BackupRestoreDomainEvent? domainEvent = _state.Current switch
      {
        BackupRestoreMode.Restore => new RestoreCancellationRequestDomainEvent(userContext),
        BackupRestoreMode.Backup => new BackupCancellationRequestDomainEvent(userContext),
        BackupRestoreMode.OnDemandBackup => new BackupCancellationRequestDomainEvent(userContext),
        _ => null
      };
      if (domainEvent is not null)
        await _mediator.Publish(domainEvent, cancellationToken);

      // Cancel comes after the awaited publish, so if publishing throws, the lock is not cancelled
      // and the catch returns a failure.
      _lock.Cancel();
      return ResultModel.SuccessResult();
    }
    catch (Exception exception)
    {
      _logger.LogError(exception, "{Handler} failed.", nameof(CancelOngoingBackupRestoreCommandHandler));
      return ResultModel.FailureResult(exception);
    }
  }
}
