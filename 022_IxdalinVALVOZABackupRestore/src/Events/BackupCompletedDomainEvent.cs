/*
 * Backup notification with the Completed action; the user context and on-demand flag default to
 * null and false.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class BackupCompletedDomainEvent : BackupDomainEvent
{
  public BackupCompletedDomainEvent(UserContext? userContext = null, bool onDemand = false)
    : base(BackupRestoreActions.Completed, userContext, onDemand)
  {
  }
}
