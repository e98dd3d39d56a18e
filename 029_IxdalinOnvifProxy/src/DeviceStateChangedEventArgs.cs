/*
 * Event data pairing a device's previous and current ConnectResult state.
 */
namespace Ixdalin.OnvifProxy
{
    using System;

    public class DeviceStateChangedEventArgs : EventArgs
    {
        public ConnectResult Previous { get; internal set; }

        public ConnectResult Current { get; internal set; }
    }
}
