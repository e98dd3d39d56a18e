using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Class respresenting the physical and logical status of a space item.
   /// </summary>
   [Serializable()]
   public abstract class Status
   {
      /// <summary>
      /// The base for point, output, device and arming device status. It holds the identifier plus
      /// the physical and logical state triple shared by all of them.
      /// </summary>
      private String m_SIID;
      private Core.PhysicalStateTypes m_PhysicalState;
      private Core.LogicalStateTypes m_LogicalState;
      private Core.LogicalStateModifierTypes m_LogicalStateModifier;

      /// <summary>
      /// Gets/Sets the SIID of the status.
      /// </summary>
      public String SIID
      {
         get
         {
            return m_SIID;
         }

         set
         {
            // No check is made for null or an empty string; an SIID is accepted as given.
            m_SIID = value;
         }
      }


      /// <summary>
      /// Gets/Sets the physical state of the status.
      /// </summary>
      public Core.PhysicalStateTypes PhysicalState
      {
         get
         {
            return m_PhysicalState;
         }

         set
         {
            m_PhysicalState = value;
         }
      }


      /// <summary>
      /// Gets/Sets the logical state of the status.
      /// </summary>
      public Core.LogicalStateTypes LogicalState
      {
         get
         {
            return m_LogicalState;
         }

         set
         {
            m_LogicalState = value;
         }
      }


      /// <summary>
      /// Gets/Sets the logical state modifier of the statue.
      /// </summary>
      public Core.LogicalStateModifierTypes LogicalStateModifier
      {
         get
         {
            return m_LogicalStateModifier;
         }

         set
         {
            m_LogicalStateModifier = value;
         }
      }
   }
}
