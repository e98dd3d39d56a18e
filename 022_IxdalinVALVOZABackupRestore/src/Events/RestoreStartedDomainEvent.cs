/*
 * Restore notification with the Started action; its only constructor argument is an optional user
 * context.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class RestoreStartedDomainEvent : RestoreDomainEvent
{
  public RestoreStartedDomainEvent(UserContext? userContext = null)
    : base(BackupRestoreActions.Started, userContext)
  {
  }
}
