using System;
using System.Xml.Serialization;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Class that represents the area status used for some diagnostic messages.
   /// </summary>
   [Serializable()]
   public class AreaMode
   {
      /// <summary>
      /// The raw byte is the only stored state. Each flag property below tests one bit of it, so
      /// setting Value changes all six flags at once.
      /// </summary>
      private byte m_Value;
      /// <summary>
      /// Gets/Sets area status value.
      /// </summary>
      public byte Value
      {
         get
         {
            return m_Value;
         }
         set
         {
            m_Value = value;
         }
      }
      /// <summary>
      /// Gets the Construction Mode active status.
      /// </summary>
      [XmlIgnore()]
      [SoapIgnore()]
      public bool ConstructionMode
      {
         get
         {
            // Bit 0 (0x01). Each mask is compared with its own value, so other set bits do not
            // affect the result; for example, 0x21 gives true here and true for WalkTest.
            return (m_Value & 0x01) == 1;
         }
      }
      /// <summary>
      /// Gets the Maintenance Mode active status.
      /// </summary>
      [SoapIgnore()]
      [XmlIgnore()]
      public bool MaintenanceMode
      {
         get
         {
            return (m_Value & 0x02) == 2;
         }
      }
      /// <summary>
      /// Gets the area blocked caused by the system processor status.
      /// </summary>
      [SoapIgnore()]
      [XmlIgnore()]
      public bool AreaBlocked
      {
         get
         {
            return (m_Value & 0x04) == 4;
         }
      }
      /// <summary>
      /// Gets the Watch Mode status.
      /// </summary>
      [XmlIgnore()]
      [SoapIgnore()]
      public bool WatchMode
      {
         get
         {
            return (m_Value & 0x08) == 8;
         }
      }
      /// <summary>
      /// Gets the Monitor Mode status.
      /// </summary>
      [SoapIgnore()]
      [XmlIgnore()]
      public bool MonitorMode
      {
         get
         {
            return (m_Value & 0x10) == 16;
         }
      }
      /// <summary>
      /// Gets the Walk Test Mode active status.
      /// </summary>
      [SoapIgnore()]
      [XmlIgnore()]
      public bool WalkTest
      {
         get
         {
            // Bit 5 (0x20). Bits 6 and 7 are not read by any property, so a value such as 0xC0
            // reports every flag as false.
            return (m_Value & 0x20) == 32;
         }
      }
      /// <summary>
      /// Initializes a new instance of the <see cref="AreaMode"/> class.
      /// </summary>
      public AreaMode()
      {
         //Empty
      }
      /// <summary>
      /// Initializes a new instance of the <see cref="AreaMode"/> class.
      /// </summary>
      /// <param name="value">The area status value.</param>
      public AreaMode(byte value)
      {
         // The byte is stored unchanged; no bits are masked or validated.
         m_Value = value;
      }
   };



   /// <summary>
   /// Custom event args holding area status info
   /// </summary>
   [Serializable()]
   public class AreaStatusReceivedEventArgs : EventArgs
   {
      /// <summary>
      /// The reference is held as passed, so handlers see later changes made to the same AreaStatus
      /// object.
      /// </summary>
      private AreaStatus m_Status;
      /// <summary>
      /// Initializes a new instance of the <see cref="AreaStatusReceivedEventArgs"/> class.
      /// </summary>
      /// <param name="status">The area status.</param>
      public AreaStatusReceivedEventArgs(AreaStatus status)
      {
         m_Status = status;
      }
      /// <summary>
      /// Gets the status.
      /// </summary>
      public AreaStatus Status
      {
         get
         {
            return m_Status;
         }
      }
   };

}
