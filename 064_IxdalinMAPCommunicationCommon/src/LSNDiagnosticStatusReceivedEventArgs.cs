/*
 * Holds a device SIID and its diagnostic bytes wrapped in a DiagnosticBlockCollection; unlike
 * LSNDiagnosticDataReceivedEventArgs it keeps no status and does not derive from EventArgs.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
   [Serializable()]
   public class LSNDiagnosticStatusReceivedEventArgs
   {
      private string m_DeviceSiid;
      private DiagnosticBlockCollection m_Blocks;


      public LSNDiagnosticStatusReceivedEventArgs(string deviceSiid, byte[] data)
      {
         m_DeviceSiid = deviceSiid;
         m_Blocks = new DiagnosticBlockCollection(data);
      }

      public string DeviceSiid
      {
         get { return m_DeviceSiid; }
      }

      public DiagnosticBlockCollection Blocks
      {
         get { return m_Blocks; }
      }
   }
}
