using System;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.Facts.Alarms
{
    /// <summary>
    /// DivisionId allows consumers to filter notifications by access control division. Id
    /// identifies the alarm change, and ChangeAction tells whether it was added, updated or
    /// removed.
    /// </summary>
    public interface IAlarmChangedFact : IFact
    {
        /// <summary>
        /// Gets the alarm change action of the change being notified.
        /// </summary>
        AlarmChangeAction ChangeAction { get; }

        /// <summary>
        /// Gets the alarm category of the change being notified.
        /// </summary>
        AlarmCategory AlarmCategory { get; }

        // Access control division identifier.
        string DivisionId { get; }

        /// <summary>
        /// Gets the primary key GUID of the alarm change notification.
        /// </summary>
        Guid Id { get; }
    }
}
