using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
  /// Custom event args holding system user response info
  /// </summary>
   [Serializable()]
   public class SystemUserResponseReceivedEventArgs : EventArgs
   {
      private SystemUserTypes m_UserType;
      /// <summary>
      /// The acknowledgement is independent of the user type; both are stored exactly as received.
      /// </summary>
      private AckTypes m_AckType;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="userType">User Type</param>
      /// <param name="ackType">Aknowledge type</param>
      public SystemUserResponseReceivedEventArgs(SystemUserTypes userType, AckTypes ackType)
      {
         m_UserType = userType;
         m_AckType = ackType;
      }

      /// <summary>
      /// Gets User Type
      /// </summary>
      public SystemUserTypes UserType
      {
         get { return m_UserType; }
      }

      /// <summary>
      /// Gets AckType
      /// </summary>
      public AckTypes AckType
      {
         get { return m_AckType; }
      }
   }
   /// <summary>
   /// Extends the user response with a passcode. Handlers that accept the base type can receive
   /// this subtype and must downcast to read the passcode.
   /// </summary>
   [Serializable()]
   public class SystemUserPasscodeReceivedEventArgs : SystemUserResponseReceivedEventArgs
   {
     
      private string m_Passcode;

      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="userType">User Type</param>
      /// <param name="ackType">Aknowledge type</param>
      public SystemUserPasscodeReceivedEventArgs(SystemUserTypes userType, AckTypes ackType,string passcode)
         :base(userType,ackType)
      {
         // The passcode is held as a plain string for the lifetime of the event object.
         m_Passcode = passcode;
      }

      /// <summary>
      /// Gets Passcode
      /// </summary>
      public string Passcode
      {
         get { return m_Passcode; }
      }
   }
}
