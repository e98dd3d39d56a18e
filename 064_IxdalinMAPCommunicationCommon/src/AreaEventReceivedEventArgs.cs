/*
 * Carries the data of one area event as an immutable, serializable EventArgs: an event type, a
 * condition byte and two identifier strings. The constructor fixes all four, and they are exposed
 * only through getters.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
    #region AreaEventReceivedEventArgs
    [Serializable]
    public class AreaEventReceivedEventArgs : EventArgs
    {
        private EventMessageTypes m_EventType;
        private byte m_Condition;
        private string m_AreaSIID;
        private string m_UUID;

        /// <summary>
        /// Stores the arguments as given without checks, so null strings pass straight through to
        /// the getters.
        /// </summary>
        public AreaEventReceivedEventArgs(EventMessageTypes eventType, byte condition, string areaSIID, string UUID)
        {
            m_EventType = eventType;
            m_Condition = condition;
            m_AreaSIID = areaSIID;
            m_UUID = UUID;
        }

        public EventMessageTypes EventType
        {
            get { return m_EventType; }
        }

        public byte Condition
        {
            get { return m_Condition; }
        }

        public string AreaSIID
        {
            get { return m_AreaSIID; }
        }

        public string UUID
        {
            get { return m_UUID; }
        }
    }
    #endregion
}
