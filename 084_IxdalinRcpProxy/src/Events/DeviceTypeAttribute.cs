/*
 * Attribute carrying a DeviceType for a LanlezoEventId member, which
 * LanlezoEventHelper.GetDeviceType reads. That method throws when a member lacks the attribute,
 * and the constructor default here is DeviceType.Unknown.
 */
using System;

namespace Ixdalin.RcpProxy.Events
{
    internal class DeviceTypeAttribute : Attribute
    {
        #region Properties

        public DeviceTypeAttribute(DeviceType deviceType = DeviceType.Unknown)
        {
            DeviceType = deviceType;
        }

        public DeviceType DeviceType { get; }

        #endregion
        #region Public methods
        public override bool Equals(object obj)
        {
            var other = obj as DeviceTypeAttribute;
            // Equal only to another DeviceTypeAttribute carrying the same DeviceType.
            return other != null && this.DeviceType == other.DeviceType;
        }

        #endregion

        #region Public methods

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
