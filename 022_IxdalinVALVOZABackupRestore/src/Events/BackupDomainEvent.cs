/*
 * Base for backup notifications that adds an OnDemand flag to the action and optional user context
 * kept by the shared base.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public abstract class BackupDomainEvent : BackupRestoreDomainEvent
{
  protected BackupDomainEvent(BackupRestoreActions action, UserContext? userContext = null, bool onDemand = false)
    : base(action, userContext)
  {
    OnDemand = onDemand;
  }
  
  public bool OnDemand { get; }
}
