using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding reboot response info
   /// </summary>
   [Serializable()]
   public class RebootResponseReceivedEventArgs : EventArgs
   {
      /// <summary>
      /// Any enum value, including one that is not defined, is stored without validation.
      /// </summary>
      private RebootResponseTypes m_RebootResponseType;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="rebootResponseType">Response type related to connection</param>
      public RebootResponseReceivedEventArgs(RebootResponseTypes rebootResponseType)
      {
         m_RebootResponseType = rebootResponseType;
      }

      /// <summary>
      /// Gets Reboot response type
      /// </summary>
      public RebootResponseTypes RebootResponseType
      {
         get { return m_RebootResponseType; }
      }
   }
}
