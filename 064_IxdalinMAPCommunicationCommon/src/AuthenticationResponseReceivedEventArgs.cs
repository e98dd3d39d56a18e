using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
  /// class used to specify authentication response type and error type 
  /// </summary>
  [Serializable()]
   public class AuthenticationResponseReceivedEventArgs : EventArgs
   {
      private AckTypes m_AckType;
      /// <summary>
      /// The error code is meaningful together with the acknowledgement type; both are kept side by
      /// side unchanged.
      /// </summary>
      private AuthenticationErrorCodeTypes m_AuthenticationErrorCodeType;

      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="ackType">Response Type</param>
      /// <param name=" authenticationErrorCodeType">Error Code Type</param>
      public AuthenticationResponseReceivedEventArgs(AckTypes ackType, AuthenticationErrorCodeTypes authenticationErrorCodeType)
      {
         m_AckType = ackType;
         m_AuthenticationErrorCodeType = authenticationErrorCodeType;
      }

      /// <summary>
      /// Gets ackType 
      /// </summary>
      public AckTypes AckType
      {
         get { return m_AckType; }
      }

      /// <summary>
      /// Gets authenticationErrorCodeType 
      /// </summary>
      public AuthenticationErrorCodeTypes AuthenticationErrorCodeType
      {
         get { return m_AuthenticationErrorCodeType; }
      }

   }
}
