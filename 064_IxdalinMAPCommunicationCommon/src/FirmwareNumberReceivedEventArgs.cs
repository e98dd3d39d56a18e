using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding firmware number
   /// </summary>
   [Serializable()]
   public class FirmwareNumberReceivedEventArgs: EventArgs
   {
      /// <summary>
      /// The firmware number is kept as text, so version comparisons must parse it first.
      /// </summary>
      private string m_FirmwareNumber;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="firmwareNumber">Firmware number</param>
      public FirmwareNumberReceivedEventArgs(string firmwareNumber)
      {
         m_FirmwareNumber = firmwareNumber;
      }

      /// <summary>
      /// Gets FirmwareNumber
      /// </summary>
      public string FirmwareNumber
      {
         get { return m_FirmwareNumber; }
      }
   }
}
