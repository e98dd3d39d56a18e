/*
 * Backup notification with the Started action; the user context and on-demand flag default to null
 * and false.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class BackupStartedDomainEvent : BackupDomainEvent
{
  public BackupStartedDomainEvent(UserContext? userContext = null, bool onDemand = false)
  : base(BackupRestoreActions.Started, userContext, onDemand)
  {
  }
}
