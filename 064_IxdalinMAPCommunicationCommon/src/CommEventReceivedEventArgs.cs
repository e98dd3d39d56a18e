using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding communication event
   /// </summary>
   [Serializable()]
   public class CommEventReceivedEventArgs : EventArgs
   {
      private EventMessageTypes m_EventType;
      private ConditionTypes m_Condition;
      /// <summary>
      /// The destination is free text and is not parsed or validated here.
      /// </summary>
      private string m_Destination;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="eventType">Event Message Type</param>
      /// <param name="condition">Condition Type</param>
      /// <param name="destination">Destination</param>
      public CommEventReceivedEventArgs(EventMessageTypes eventType, ConditionTypes condition, string destination)
      {
         m_EventType     = eventType;
         m_Condition     = condition;
         // All three values are stored independently; the condition is not tied to the event type.
         m_Destination   = destination;
      }

      /// <summary>
      /// Gets the type of the event
      /// </summary>
      public EventMessageTypes EventType
      {
         get { return m_EventType; }
      }

      /// <summary>
      /// Gets Condition
      /// </summary>
      public ConditionTypes Condition
      {
         get { return m_Condition; }
      }

      /// <summary>
      /// Gets Destination
      /// </summary>
      public string Destination
      {
         get { return m_Destination; }
      }
   }
}
