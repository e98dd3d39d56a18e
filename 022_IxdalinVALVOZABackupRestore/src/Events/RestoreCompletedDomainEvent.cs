/*
 * Restore notification with the Completed action and an optional user context that defaults to
 * null.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class RestoreCompletedDomainEvent : RestoreDomainEvent
{
  public RestoreCompletedDomainEvent(UserContext? userContext = null)
    : base(BackupRestoreActions.Completed, userContext)
  {
  }
}
