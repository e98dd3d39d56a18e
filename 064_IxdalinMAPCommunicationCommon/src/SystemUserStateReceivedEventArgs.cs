using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Holds information about system user state received event
    /// </summary>
    [Serializable]
    public class SystemUserStateReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are set only in the constructor, so the event arguments cannot change after
        /// they are created.
        /// </summary>
        private SystemUserTypes m_UserType;
        private UserStateTypes m_UserState;
        
        /// <summary>
        /// Constructor with SystemUserTypes and UserStateTypes
        /// </summary>
        /// <param name="userType"></param>
        /// <param name="userState"></param>
        public SystemUserStateReceivedEventArgs(SystemUserTypes userType, UserStateTypes userState)
        {
            m_UserType = userType;
            m_UserState = userState;
        }

        /// <summary>
        /// This is the user type passed to the constructor.
        /// </summary>
        public SystemUserTypes UserType => m_UserType;

        /// <summary>
        /// This is the user state passed to the constructor.
        /// </summary>
        public UserStateTypes UserState => m_UserState;
        
    }
    
}
