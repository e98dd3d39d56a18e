/*
 * Restore notification with the Canceled action; its constructor takes only an optional user
 * context.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class RestoreCanceledDomainEvent : RestoreDomainEvent
{
  public RestoreCanceledDomainEvent(UserContext? userContext = null)
    : base(BackupRestoreActions.Canceled, userContext)
  {
  }
}
