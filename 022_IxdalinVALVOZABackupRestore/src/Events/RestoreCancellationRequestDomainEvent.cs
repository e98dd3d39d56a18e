/*
 * Restore notification with the CancellationRequested action, published by the cancel command when
 * the current mode is Restore.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class RestoreCancellationRequestDomainEvent : RestoreDomainEvent
{
  public RestoreCancellationRequestDomainEvent(UserContext? userContext = null)
    : base(BackupRestoreActions.CancellationRequested, userContext)
  {
  }
}
