/*
 * Abstract base for restore domain events, which passes each subclass's action and optional user
 * context unchanged to BackupRestoreDomainEvent.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.VALVOZA.Infrastructure;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public abstract class RestoreDomainEvent : BackupRestoreDomainEvent
{
    protected RestoreDomainEvent(BackupRestoreActions action, UserContext? userContext = null)
        : base(action, userContext)
    {
    }
}
