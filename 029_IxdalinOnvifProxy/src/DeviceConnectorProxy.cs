/*
 * Wraps a video SDK device connector behind IDeviceConnectorProxy, passing timeout and connect
 * calls straight through and re-raising the connector's results through its own ConnectResult
 * event.
 */
namespace Ixdalin.OnvifProxy
{
    using System;
    using Ixdalin.VideoSDK.Device;
    using Ixdalin.VideoSDK.GCALib;

    internal partial class DeviceConnectorProxy : IDeviceConnectorProxy
    {
        private DeviceConnector deviceConnector;

        public int DefaultTimeout
        {
            get => this.deviceConnector.DefaultTimeout;

            set => this.deviceConnector.DefaultTimeout = value;
        }

        public event Action<ConnectResultEnum, string, DeviceProxy> ConnectResult;

        public void ConnectAsync(string connectionString, string progId)
        {
            this.deviceConnector.ConnectAsync(connectionString, progId);
        }

        /// <summary>
        /// Forwards the result, URL and device proxy unchanged; with no subscribers the
        /// null-conditional call does nothing.
        /// </summary>
        private void DeviceConnectorConnectResult(ConnectResultEnum connectResult, string url, DeviceProxy pDeviceProxy)
        {
            this.ConnectResult?.Invoke(connectResult, url, pDeviceProxy);
        }
    }
}
