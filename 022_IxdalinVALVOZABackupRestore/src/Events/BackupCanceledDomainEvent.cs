/*
 * Backup notification with the Canceled action, optionally carrying a user context and an
 * on-demand flag.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class BackupCanceledDomainEvent : BackupDomainEvent
{
  public BackupCanceledDomainEvent(UserContext? userContext = null, bool onDemand = false)
    : base(BackupRestoreActions.Canceled, userContext, onDemand)
  {
  }
}
