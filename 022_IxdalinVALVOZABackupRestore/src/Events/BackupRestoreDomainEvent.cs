/*
 * Root of all backup and restore notifications: it is both a domain event and a MediatR
 * notification, so instances can go to Publish, and it records the action plus an optional user
 * context.
 */
using MediatR;
using Ixdalin.VALVOZA.Domain.Events.Changes;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public abstract class BackupRestoreDomainEvent : IDomainEvent, INotification
{
  protected BackupRestoreDomainEvent(BackupRestoreActions action, UserContext? userContext = null)
  {
    Action = action;
    UserContext = userContext;
  }

  public BackupRestoreActions Action { get; }
  
  public UserContext? UserContext { get; }
}
