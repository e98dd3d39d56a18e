using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Defines the UserEventReceivedEventArgs.
    /// </summary>
    [Serializable]
    public class UserEventReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Defines the m_Condition.
        /// </summary>
        private UserConditionTypes m_Condition;

        /// <summary>
        /// Defines the m_UserID.
        /// </summary>
        private string m_UserID;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserEventReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="condition">The condition<see cref="UserConditionTypes"/>.</param>
        /// <param name="userID">The userID<see cref="string"/>.</param>
        public UserEventReceivedEventArgs( UserConditionTypes condition, string userID )
        {
            // Both values are stored without checks, so userID may be null or empty.
            m_Condition = condition;
            m_UserID = userID;
        }

        /// <summary>
        /// Gets the Condition.
        /// </summary>
        public UserConditionTypes Condition => m_Condition;

        /// <summary>
        /// Gets the UserID.
        /// </summary>
        public string UserID => m_UserID;

    }
}
