using Ixdalin.MAP.Core;
using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
  /// Custom event args holding change of busy status
  /// </summary>
   [Serializable()]
   public class BusyStatusReceivedEventArgs : EventArgs
   {
      private Core.BusyStatusTypes m_Status;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="status">status of the busy</param>
      public BusyStatusReceivedEventArgs(BusyStatusTypes status)
      {
         // The only payload is the enum value; no other context travels with the busy status.
         m_Status = status;
      }

      /// <summary>
      /// Gets Status
      /// </summary>
      public Core.BusyStatusTypes Status
      {
         get { return m_Status; }
      }
   }
}
