using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// The event arguments necessary for event notification when an Event Message with no SIID is received
    /// </summary>
    [Serializable()]
    public class EventMessageNoSiidReceivedEventArgs : EventArgs
    {
        private EventMessageTypes m_EventType;
        /// <summary>
        /// Values are fixed by the constructor and there are no setters.
        /// </summary>
        private byte m_Condition;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventMessageNoSiidReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="condition">The condition.</param>
        public EventMessageNoSiidReceivedEventArgs(EventMessageTypes eventType, byte condition)
        {
            m_EventType = eventType;
            // Condition is kept as the raw byte. Its meaning depends on EventType and is not
            // decoded here, so any value from 0 to 255 is accepted.
            m_Condition = condition;
        }

        /// <summary>
        /// Gets the event type of the event message as defined by the EventMessageTypes enumeration
        /// </summary>
        /// <value>The event type of the event message as defined by the EventMessageTypes enumeration</value>
        public EventMessageTypes EventType
        {
            get { return m_EventType; }
        }

        /// <summary>
        /// This conditions associated with the event meaning is defined by the Event Type.
        /// </summary>
        /// <value>The condition of the event message as defined by the particular event type. Refer to the event message sub-protocol for details</value>
        public byte Condition
        {
            // Read this only together with EventType, because the same byte value means different
            // things for different event types.
            get { return m_Condition; }
        }
    }

    /// <summary>
    /// The event arguments necessary for event notification when an Event Message is received
    /// </summary>
    [Serializable()]
    public class EventMessageOneSiidReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the same data as EventMessageNoSiidReceivedEventArgs plus the SIID the event
        /// applies to. Values are fixed at construction.
        /// </summary>
        private EventMessageTypes m_EventType;
        private byte m_Condition;
        private string m_SIID;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventMessageOneSiidReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="eventType">The event type as specified in the EventMessageTypes enumerator Refer to the event message sub-protocol for details.</param>
        /// <param name="condition">The condition as defined by the event type. Refer to the event message sub-protocol for details. </param>
        /// <param name="SIID">The SIID that the Event Message applies to. Empty if channel only event Message</param>
        public EventMessageOneSiidReceivedEventArgs(EventMessageTypes eventType, byte condition, string SIID)
        {
            m_EventType = eventType;
            m_Condition = condition;
            // Stored as given. The empty-for-channel-only rule is not enforced here, so a caller
            // passing null gets null back from SIID.
            m_SIID = SIID;
        }

        /// <summary>
        /// Gets the event type of the event message as defined by the EventMessageTypes enumeration
        /// </summary>
        /// <value>The event type of the event message as defined by the EventMessageTypes enumeration</value>
        public EventMessageTypes EventType
        {
            get { return m_EventType; }
        }

        /// <summary>
        /// Gets The condition of the event message as defined by the particular event type. Refer to the event message sub-protocol for details
        /// </summary>
        /// <value>The condition of the event message as defined by the particular event type. Refer to the event message sub-protocol for details</value>
        public byte Condition
        {
            get { return m_Condition; }
        }

        /// <summary>
        /// Gets the SIID that the Event Message applies to. Empty if channel only event Message
        /// </summary>
        /// <value>The SIID that the Event Message applies to. Empty if channel only event Message</value>
        public string SIID
        {
            get { return m_SIID; }
        }
    }

}
