using Ixdalin.MAP.Core;
using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// The Serializable attribute sits above the XML doc comment, so the summary may not attach to
   /// the class.
   /// </summary>
   [Serializable()]
   /// <summary>
   /// Class respresenting the status of device used in activity group
   /// </summary>
   public class DeviceStatus:Status
   {
      private Core.OperatingStateTypes m_OperatingStateModifier;

      /// <summary>
      /// Gets/Sets the operating state of the device
      /// </summary>
      public Core.OperatingStateTypes OperatingState
      {
         get
         {
            // The backing field name says "modifier", but the property exposes the operating
            // state.
            return m_OperatingStateModifier;
         }

         set
         {
            m_OperatingStateModifier = value;
         }
      }
   }


   /// <summary>
   /// Response class for a device status received event
   /// </summary>
   [Serializable()]
   public class DeviceStatusReceivedEventArgs : EventArgs
   {
      private DeviceStatus m_Status;

      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="status">status of the device stored as a device status class</param>
      public DeviceStatusReceivedEventArgs(DeviceStatus status)
      {
         // The DeviceStatus object is passed by reference, not copied.
         m_Status = status;
      }

      /// <summary>
      /// Gets Status
      /// </summary>
      public DeviceStatus Status
      {
         get { return m_Status; }
      }
   }
}
