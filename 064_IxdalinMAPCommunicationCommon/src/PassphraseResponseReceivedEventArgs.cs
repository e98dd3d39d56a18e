using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding response info regarding entering passphrase
   /// </summary>
   [Serializable()]
   public class PassphraseResponseReceivedEventArgs : EventArgs
   {
      private PassphraseErrorTypes m_ErrorType;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="errorType">Response Type</param>
      public PassphraseResponseReceivedEventArgs(PassphraseErrorTypes errorType)
      {
         // The error type is the only payload of this event.
         m_ErrorType = errorType;
      }

      /// <summary>
      /// Gets errorType
      /// </summary>
      public PassphraseErrorTypes ErrorType
      {
         get { return m_ErrorType; }
      }
   }
}
