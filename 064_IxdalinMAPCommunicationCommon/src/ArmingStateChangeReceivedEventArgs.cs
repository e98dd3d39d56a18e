using Ixdalin.MAP.Core;
using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
  /// Custom event args holding change of arm state info
  /// </summary>
   [Serializable()]
   public class ArmingStateChangeReceivedEventArgs : EventArgs
   {
      private Core.ArmingStateTypes m_Condition;
      private ReadyToArmState m_ReadyToArmState;
      private string m_AreaSIID;
      /// <summary>
      /// Initializes a new instance of the <see cref="ArmingStateChangeReceivedEventArgs"/> class.
      /// </summary>
      /// <param name="condition">The condition.</param>
      /// <param name="readyToArmState">State of the ready to arm.</param>
      /// <param name="areaSIID">The area siid.</param>
      public ArmingStateChangeReceivedEventArgs(ArmingStateTypes condition, ReadyToArmState readyToArmState, string areaSIID)
      {
         // The three values are independent; nothing checks that the arming condition and the
         // ready-to-arm state agree.
         m_Condition = condition;
         m_ReadyToArmState = readyToArmState;
         // A null or empty area SIID is stored without a check.
         m_AreaSIID = areaSIID;
      }

      /// <summary>
      /// Gets the condition.
      /// </summary>
      public Core.ArmingStateTypes Condition
      {
         get { return m_Condition; }
      }

      /// <summary>
      /// Gets the state of the ready to arm.
      /// </summary>
      public ReadyToArmState ReadyToArmState
      {
         get { return m_ReadyToArmState; }
      }

      /// <summary>
      /// Gets the area SIID.
      /// </summary>
      public string AreaSIID
      {
         get { return m_AreaSIID; }
      }

   }
}
