/*
 * Backup notification with the CancellationRequested action; the cancel command publishes it for
 * Backup and OnDemandBackup modes without setting the flag.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class BackupCancellationRequestDomainEvent : BackupDomainEvent
{
  public BackupCancellationRequestDomainEvent(UserContext? userContext = null, bool onDemand = false)
    : base(BackupRestoreActions.CancellationRequested, userContext, onDemand)
  {
  }
}
