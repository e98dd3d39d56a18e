using Ixdalin.MAP.Core;
using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Class respresenting the class of service modification of a space item.
   /// </summary>
   [Serializable()]
   public class BypassInfo
   {
      private string m_SIID;
      private Core.BypassConditionTypes m_Type;

      /// <summary>
      /// Gets/Sets the SIID of the bypassed point.
      /// </summary>
      public String SIID
      {
         get
         {
            return m_SIID;
         }

         set
      {
            m_SIID = value;
         }
      }


      /// <summary>
      /// Gets/Sets the Type of the bypass condition.
      /// </summary>
      public Core.BypassConditionTypes BypassType
      {
         get
         {
            return m_Type;
         }

         set
         {
            m_Type = value;
         }
      }
      /// <summary>
      /// Produces "SIID,number"; for example, an SIID of "P1" with an enum value of 3 gives "P1,3".
      /// </summary>
      public override string ToString()
      {
         // Throws NullReferenceException when SIID is null. Convert.ToUInt16 throws
         // OverflowException if the underlying enum value is outside 0 to 65535.
         return SIID.ToString() + "," + Convert.ToUInt16(m_Type);
      }
   }
}
