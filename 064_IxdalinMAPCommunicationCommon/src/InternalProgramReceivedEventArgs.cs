using Ixdalin.MAP.Core;
using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding internal program number for an area
   /// </summary>
   [Serializable()]
   public class InternalProgramReceivedEventArgs : EventArgs
   {
      private InternalProgramConditionTypes m_Condition;
      private string m_AreaSIID;
      /// <summary>
      /// A byte, so program numbers range from 0 to 255.
      /// </summary>
      private byte m_InternalProgramNum;

      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="condition">current condition of Program</param>
      /// <param name="areaSIID">SIID of area</param>
      /// <param name="internalProgramNum">internal program number</param>
      public InternalProgramReceivedEventArgs(InternalProgramConditionTypes condition, string areaSIID, byte internalProgramNumber)
      {
         m_Condition = condition;
         m_AreaSIID = areaSIID;
         // The condition, area and number are stored without range or null checks.
         m_InternalProgramNum = internalProgramNumber;
      }

      /// <summary>
      /// Gets Program condition
      /// </summary>
      public InternalProgramConditionTypes Condition
      {
         get { return m_Condition; }
      }

      /// <summary>
      /// Gets AreaSIID
      /// </summary>
      public string AreaSIID
      {
         get { return m_AreaSIID; }
      }

      /// <summary>
      /// Gets ProgramNumber
      /// </summary>
      public byte InternalProgramNumber
      {
      get { return m_InternalProgramNum; }
      }
   }
}
