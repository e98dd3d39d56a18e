/*
 * Backup notification with the DeletionFailed action carrying both the affected backup's
 * information and the exception that stopped the deletion. Both are required: passing null for
 * either throws ArgumentNullException at construction, so handlers never see null in these
 * properties. The user context and on-demand flag stay optional.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.VALVOZA.BackupRestore.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class BackupDeletionFailedDomainEvent : BackupDomainEvent
{
  public BackupDeletionFailedDomainEvent(BackupInformation backupInformation,
                                         Exception exception,
                                         UserContext? userContext = null,
                                         bool onDemand = false)
    : base(BackupRestoreActions.DeletionFailed, userContext, onDemand)
  {
    BackupInformation = backupInformation ?? throw new ArgumentNullException(nameof(backupInformation));
    Exception = exception ?? throw new ArgumentNullException(nameof(exception));
  }

  public BackupInformation BackupInformation { get; }
  public Exception Exception { get; }
}
