/*
 * Restore notification with the Failed action that keeps the exception passed in, next to an
 * optional user context.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class RestoreFailedDomainEvent : RestoreDomainEvent
{
  public RestoreFailedDomainEvent(Exception exception, UserContext? userContext = null)
    : base(BackupRestoreActions.Failed, userContext)
  {
    Exception = exception;
  }
  
  public Exception Exception { get; }
}
