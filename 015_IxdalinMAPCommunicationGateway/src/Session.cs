/*
 * Holds one client's session state as plain get/set properties over private fields, with no
 * validation, defaults beyond the language's own, or locking, so whatever code shares a Session
 * must set and read it consistently.
 */
using System;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Communication.Protocol;

namespace Ixdalin.MAP.Communication.Gateway
{
    /// <summary>
    /// It contains client listener and connection information.
    /// </summary>
    internal class Session
    {
        #region Private Variables
        private string m_SessionKey;
        /// <summary>
        /// Typed as MarshalByRefObject, so any listener derived from it can be stored, including
        /// one held by reference across an application domain boundary.
        /// </summary>
        private MarshalByRefObject m_Listener;
        private ConnectionInfo m_ConnectionInfo;
        private Connection m_Connection;
        /// <summary>
        /// These two flags are separate fields and nothing here keeps them consistent: both can be
        /// true at once unless callers clear one when setting the other.
        /// </summary>
        private bool m_IsAuthenticationInProgress;
        private bool m_IsAuthenticated;
        #endregion Private Variables

        #region Properties
        public string SessionKey
        {
            get { return m_SessionKey; }
            set { m_SessionKey = value; }
        }

        public MarshalByRefObject Listener
        {
            get { return m_Listener; }
            set { m_Listener = value; }
        }

        public ConnectionInfo ConnectionInfo
        {
            get { return m_ConnectionInfo; }
            set { m_ConnectionInfo = value; }
        }

        public Connection Connection
        {
            get { return m_Connection;  }
            set { m_Connection = value; }
        }

        public bool IsAuthenticationInProgress
        {
            get { return m_IsAuthenticationInProgress; }
            set { m_IsAuthenticationInProgress = value; }
        }

        public bool IsAuthenticated
        {
            get { return m_IsAuthenticated; }
            set { m_IsAuthenticated = value; }
        }
        #endregion Properties
    }
}
