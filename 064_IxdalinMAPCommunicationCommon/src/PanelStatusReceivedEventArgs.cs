using Ixdalin.MAP.Core;
using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
  /// Custom event args holding panel status
  /// </summary>
   [Serializable()]
   public class PanelStatusReceivedEventArgs : EventArgs
   {
      private Core.PanelStatusTypes m_Status;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="status">panel status</param>
      public PanelStatusReceivedEventArgs(PanelStatusTypes status)
      {
         m_Status = status;
      }

      /// <summary>
      /// Gets Panel Status
      /// </summary>
      public Core.PanelStatusTypes Status
      {
         get { return m_Status; }
      }
   }
}
