using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
  /// Custom event args holding event message type to receive two siid's
  /// </summary>
  
   [Serializable()]
   public class EventMessageTwoSiidReceivedEventArgs : EventArgs
   {
      private EventMessageTypes m_EventType;
      /// <summary>
      /// A raw byte rather than an enum, so its meaning depends on EventType.
      /// </summary>
      private byte m_Condition;
      private string m_SIID1;
      private string m_SIID2;

      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="eventType">Even Message Type</param>
      /// <param name="condition">Condition</param>
      /// <param name="SIID1">SIID1</param>
      /// <param name="SIID2">SIID2</param>
      public EventMessageTwoSiidReceivedEventArgs(EventMessageTypes eventType, byte condition,
          string SIID1, string SIID2)
      {
         m_EventType = eventType;
         m_Condition = condition;
         m_SIID1 = SIID1;
         // The two SIIDs are stored in the given order; swapping the arguments changes which one
         // appears as SIID1.
         m_SIID2 = SIID2;
      }

      /// <summary>
      /// Gets EventType
      /// </summary>
      public EventMessageTypes EventType
      {
         get { return m_EventType; }
      }

      /// <summary>
      /// Gets Condition
      /// </summary>
      public byte Condition
      {
         get { return m_Condition; }
      }

      /// <summary>
      /// Gets the SIID 1
      /// </summary>
      public string SIID1
      {
         get { return m_SIID1; }
      }

      /// <summary>
      /// Gets the SIID 2
      /// </summary>
      public string SIID2
      {
         get { return m_SIID2; }
      }
   }
}
