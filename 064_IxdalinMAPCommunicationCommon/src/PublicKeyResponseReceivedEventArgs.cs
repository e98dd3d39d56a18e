using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding public key info
   /// </summary>
   [Serializable()]
   public class PublicKeyResponseReceivedEventArgs : EventArgs
   {
      private byte[] m_PublicKey;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="publicKey">Public Key</param>
      public PublicKeyResponseReceivedEventArgs(byte[] publicKey)
      {
         // The key bytes are stored by reference, not copied.
         m_PublicKey = publicKey;
      }

      /// <summary>
      /// Gets PublicKey
      /// </summary>
      public Byte[] PublicKey
      {
         get { return m_PublicKey; }
      }
   }
}
