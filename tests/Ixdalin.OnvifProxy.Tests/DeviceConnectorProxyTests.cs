using System.Collections.Generic;
using Ixdalin.VideoSDK.Device;
using Ixdalin.VideoSDK.GCALib;
using Xunit;

namespace Ixdalin.OnvifProxy.Tests
{
    public class DeviceConnectorProxyTests
    {
        /// <summary>
        /// Stands in for the SDK's DeviceConnector COM object.
        /// </summary>
        private sealed class SdkConnectorFake : DeviceConnector
        {
            public int DefaultTimeout { get; set; }

            public event _IDeviceConnectorEvents_ConnectResultEventHandler ConnectResult;

            public bool HasSubscribers => this.ConnectResult != null;

            public DeviceProxy Connect(string URL, string ProgID) => null;

            public void ConnectAsync(string URL, string ProgID)
            {
                this.ConnectResult?.Invoke(ConnectResultEnum.creTimedOut, URL, null);
            }

            public void CancelConnect(string URL)
            {
            }
        }

        [Fact]
        public void ConnectResults_AreForwarded_UntilDisposed()
        {
            var sdkConnector = new SdkConnectorFake();
            var connector = new DeviceConnectorProxy(sdkConnector);
            var results = new List<string>();
            connector.ConnectResult += (result, url, proxy) => results.Add(result + " " + url);

            connector.ConnectAsync("https://192.0.2.50", "GCA.ONVIF.DeviceProxy");
            connector.Dispose();
            connector.Dispose();

            Assert.Equal(new[] { "creTimedOut https://192.0.2.50" }, results);
            Assert.False(sdkConnector.HasSubscribers);
        }
    }
}
