using MediatR;

namespace Ixdalin.VALVOZA.Domain.Events.Changes
{
    /// <summary>
    /// A domain event used when the number of unacknowledged <see cref="AggregatesModel.BackupRestoreHistoryAggregate.BackupRestoreHistory">Backup Restore History</see> entries has changed.
    /// </summary>
    public sealed class BackupRestoreHistoryUnacknowledgedCountDomainEvent : IDomainEvent, INotification
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public BackupRestoreHistoryUnacknowledgedCountDomainEvent()
        {
        }
    }
}
