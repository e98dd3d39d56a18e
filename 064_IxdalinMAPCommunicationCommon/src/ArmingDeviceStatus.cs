using Ixdalin.MAP.Core;
using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Class respresenting the arming state of a keypad or reader
   /// </summary>
   [Serializable()]
   public class ArmingDeviceStatus:Status
   {
      /// <summary>
      /// The only addition over the base Status; all other state is inherited.
      /// </summary>
      private Core.ArmingDeviceConditionTypes m_ArmingState;

      /// <summary>
      /// Gets/Sets the arming state of the keypad or reader
      /// </summary>
      public Core.ArmingDeviceConditionTypes ArmingState
      {
         get
         {
            return m_ArmingState;
         }

         set
         {
            m_ArmingState = value;
         }
      }
   }


   /// <summary>
   /// Response class for an arming device status changed received event
   /// </summary>
   [Serializable()]
   public class ArmingDeviceStatusReceivedEventArgs : EventArgs
   {
      private ArmingDeviceStatus m_Status;

      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="status">status of the arming device stored as a Arming Device status class</param>
      public ArmingDeviceStatusReceivedEventArgs(ArmingDeviceStatus status)
      {
         // The status object is shared by reference, not copied, so changes to it after the event
         // is raised are visible to handlers.
         m_Status = status;
      }

      /// <summary>
      /// Gets Status
      /// </summary>
      public ArmingDeviceStatus Status
      {
         get { return m_Status; }
      }
   }
}
