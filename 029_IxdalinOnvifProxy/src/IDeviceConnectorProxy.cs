/*
 * Contract for a disposable connector that starts asynchronous device connections and reports
 * outcomes through an event.
 */
namespace Ixdalin.OnvifProxy
{
    using System;
    using Ixdalin.VideoSDK.Device;

    public interface IDeviceConnectorProxy : IDisposable
    {
        int DefaultTimeout { get; set; }

        event Action<ConnectResultEnum, string, DeviceProxy> ConnectResult;

        void ConnectAsync(string connectionString, string progId);
    }
}
