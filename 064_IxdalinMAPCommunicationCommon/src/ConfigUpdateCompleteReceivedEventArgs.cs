using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding config update complete type
   /// </summary>
   [Serializable()]
   public class ConfigUpdateCompleteReceivedEventArgs : EventArgs
   {
      private ConfigUpdateCompleteTypes m_CompleteType;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// /// <param name="completeType">configuration complete type</param>
      public ConfigUpdateCompleteReceivedEventArgs(ConfigUpdateCompleteTypes completeType)
      {
         // The completion type is the only payload of this event.
         m_CompleteType = completeType;
      }

      /// <summary>
      /// Gets CompleteType
      /// </summary>
      public ConfigUpdateCompleteTypes CompleteType
      {
         get { return m_CompleteType; }
      }
   }
}
