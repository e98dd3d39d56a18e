using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding callback now info
   /// </summary>
   [Serializable()]
   public class CallbackNowReceivedEventArgs : EventArgs
   {
      private string m_ChallengePhrase;
      /// <summary>
      /// Initializes a new instance of the <see cref="CallbackNowReceivedEventArgs"/> class.
      /// </summary>
      /// <param name="challengePhrase">The challenge phrase.</param>
      public CallbackNowReceivedEventArgs(string challengePhrase)
      {
         // The challenge phrase is stored as received; no empty or null check is made.
         m_ChallengePhrase = challengePhrase;
      }

      /// <summary>
      /// Gets the challenge phrase.
      /// </summary>
      public string ChallengePhrase
      {
         get { return m_ChallengePhrase; }
      }
   }


}
