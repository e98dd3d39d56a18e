using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
  /// Custom event args holding RSA key size
  /// </summary>
   [Serializable()]
   public class RsaKeySizeReceivedEventArgs : EventArgs
   {
      /// <summary>
      /// The key size is carried as text, so callers must parse it before using it as a number.
      /// </summary>
      private string m_RsaKeySize;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="rsaKeySize">RSA key size</param>
      public RsaKeySizeReceivedEventArgs(string rsaKeySize)
      {
         m_RsaKeySize = rsaKeySize;
      }

      /// <summary>
      /// Gets RSA key size
      /// </summary>
      public string RsaKeySize
      {
      get { return m_RsaKeySize; }
      }
   }
}
