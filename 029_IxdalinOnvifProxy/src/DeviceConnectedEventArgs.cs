/*
 * Event data giving a connection attempt's success flag and resulting status.
 */
namespace Ixdalin.OnvifProxy
{
    using System;

    public class DeviceConnectedEventArgs : EventArgs
    {
        public bool IsSuccess { get; internal set; }

        public ConnectResult Status { get; internal set; }
    }
}
