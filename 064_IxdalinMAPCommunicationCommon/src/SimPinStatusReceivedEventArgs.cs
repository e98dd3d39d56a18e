using Ixdalin.MAP.Core;
using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding change of sim pin status
   /// </summary>
   [Serializable()]
   public class SimPinStatusReceivedEventArgs : EventArgs
   {
      /// <summary>
      /// The SimPinStatus object is held by reference and not checked for null.
      /// </summary>
      private SimPinStatus m_Status;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="status">status sim pin status</param>
      public SimPinStatusReceivedEventArgs(SimPinStatus status)
      {
         m_Status = status;
      }

      /// <summary>
      /// Gets Status
      /// </summary>
      public SimPinStatus Status
      {
         get { return m_Status; }
      }
   }
}
