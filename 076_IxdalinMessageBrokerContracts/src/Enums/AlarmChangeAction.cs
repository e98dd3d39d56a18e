using System;

namespace Ixdalin.MessageBroker.Contracts.Enums
{
    /// <summary>
    /// Enum representing all the actions of an alarm.
    /// </summary>
    /// <remarks>
    /// This is deliberately not in line with database enum values, because
    /// the database would otherwise need to be upgraded with any change to
    /// the range of alarm change actions.
    /// </remarks>
    public enum AlarmChangeAction
    {
        /// <summary>
        /// Added alarm action.
        /// </summary>
        Added = 0,

        /// <summary>
        /// Updated alarm action.
        /// </summary>
        Updated = 1,

        /// <summary>
        /// Deleted alarm action.
        /// </summary>
        Removed = 2,
    }
}
