using System;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.Facts.Alarms
{
    /// <summary>
    /// One fact for many alarms at once. The timestamp is the cutoff, as in
    /// BulkAlarmsChangedNotification.ChangedUntil.
    /// </summary>
    public interface IBulkAlarmsChangedFact : IFact
    {
        /// <summary>
        /// Gets a value of alarm change action.
        /// </summary>
        AlarmChangeAction ChangeAction { get; }

        /// <summary>
        /// Gets a value of DateTimeOffset.
        /// </summary>
        DateTimeOffset DateTimeOffSet { get; }
    }
}
