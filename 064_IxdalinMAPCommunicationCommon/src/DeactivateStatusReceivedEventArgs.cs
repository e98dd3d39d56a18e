using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding change of deactivate status
   /// </summary>
   [Serializable()]
   public class DeactivateStatusReceivedEventArgs : EventArgs
   {
      private DeactivateStatus m_Status;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="status">deactivate status</param>
      public DeactivateStatusReceivedEventArgs(DeactivateStatus status)
      {
         // The DeactivateStatus instance is stored by reference; null is not rejected.
         m_Status = status;
      }

      /// <summary>
      /// Gets Status
      /// </summary>
      public DeactivateStatus Status
      {
         get { return m_Status; }
      }
   }
}
