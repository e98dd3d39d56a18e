/*
 * Carries one LSN diagnostic reply to event handlers: the device SIID and status are stored as
 * given, while the raw data bytes are wrapped by the constructor in a DiagnosticBlockCollection.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
   [Serializable()]
   public class LSNDiagnosticDataReceivedEventArgs : EventArgs
   {
      private string m_DeviceSiid;
      private LsnDiagnosticStatusTypes m_Status;
      private DiagnosticBlockCollection m_Blocks;

      public LSNDiagnosticDataReceivedEventArgs(string deviceSiid, LsnDiagnosticStatusTypes status,
          byte[] data)
      {
         m_DeviceSiid = deviceSiid;
         m_Status = status;
         // The collection is built once here, so every read of Blocks returns this same object.
         m_Blocks = new DiagnosticBlockCollection(data);
      }

      public string DeviceSiid
      {
         get { return m_DeviceSiid; }
      }

      public LsnDiagnosticStatusTypes Status
      {
         get { return m_Status; }
      }

      public DiagnosticBlockCollection Blocks
      {
         get { return m_Blocks; }
      }
   }
}
