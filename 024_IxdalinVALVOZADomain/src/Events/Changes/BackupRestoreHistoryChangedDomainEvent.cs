using System;
using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;

namespace Ixdalin.VALVOZA.Domain.Events.Changes
{
    /// <summary>
    /// A domain event used when a <see cref="BackupRestoreHistory">Backup Restore History Entry</see> has been modified.
    /// </summary>
    public sealed class BackupRestoreHistoryChangedDomainEvent : EntityChangedDomainEvent
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="backupRestoreHistory">Entity</param>
        /// <param name="action">Entity's action</param>
        public BackupRestoreHistoryChangedDomainEvent(BackupRestoreHistory backupRestoreHistory, EntityActions action)
            : base(action)
        {
            // Validations
            if (backupRestoreHistory == null)
                throw new ArgumentNullException(nameof(backupRestoreHistory));

            // The null check above guarantees this property is never null, so handlers receiving
            // this notification can read it without guarding; the action is stored by the base
            // constructor before this runs.
            BackupRestoreHistory = backupRestoreHistory;
        }

        /// <summary>
        /// Gets the underlying <see cref="BackupRestoreHistory">Backup Restore History Entry</see> entity.
        /// </summary>
        public BackupRestoreHistory BackupRestoreHistory { get; }
    }
}
