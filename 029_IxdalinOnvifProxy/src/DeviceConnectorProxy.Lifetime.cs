namespace Ixdalin.OnvifProxy
{
    using Ixdalin.VideoSDK.Device;

    internal partial class DeviceConnectorProxy
    {
        /// <summary>
        /// Wraps the SDK's device connector; its connect results are forwarded through ConnectResult.
        /// </summary>
        internal DeviceConnectorProxy(DeviceConnector deviceConnector)
        {
            this.deviceConnector = deviceConnector;
            this.deviceConnector.ConnectResult += this.DeviceConnectorConnectResult;
        }

        /// <summary>
        /// Stops forwarding connect results and lets go of the connector; a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.deviceConnector == null)
            {
                return;
            }

            this.deviceConnector.ConnectResult -= this.DeviceConnectorConnectResult;
            this.deviceConnector = null;
        }
    }
}
