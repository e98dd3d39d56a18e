/*
 * Backup notification with the Failed action that stores the exception as given, next to the
 * optional user context and on-demand flag.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class BackupFailedDomainEvent : BackupDomainEvent
{
  public BackupFailedDomainEvent(Exception exception, UserContext? userContext = null, bool onDemand = false)
    : base(BackupRestoreActions.Failed, userContext, onDemand)
  {
    Exception = exception;
  }
  
  public Exception Exception { get; }
}
