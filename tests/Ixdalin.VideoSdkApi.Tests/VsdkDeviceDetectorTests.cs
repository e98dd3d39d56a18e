using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.VideoSDK.Device;
using Ixdalin.VideoSDK.GCALib;
using Xunit;

namespace Ixdalin.VideoSdkApi.Tests
{
    /// <summary>
    /// The SDK's device finder is a COM server that does not run here; these tests hand the
    /// detector's DeviceDetected callback the device records the finder would report.
    /// </summary>
    public class VsdkDeviceDetectorTests
    {
        private class FoundDevice : DeviceInfo, IDeviceInfo2
        {
            public string IPAddress { get; set; }
            public string URL { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public DeviceTypeEnum Type { get; set; }
            public string ProgID { get; set; }
            public DeviceSubtypeEnum SubType { get; set; }
            public string MacAddress { get; set; }
            public bool Audio { get; set; }
            public string[] AllURLs { get; set; }
            public Guid ID => Guid.Empty;
            public bool IPCamera => false;
            public bool PTZ => false;
        }

        private class SingleUrlDevice : DeviceInfo
        {
            public string IPAddress { get; set; }
            public string URL { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public DeviceTypeEnum Type { get; set; }
            public string ProgID { get; set; }
            public DeviceSubtypeEnum SubType { get; set; }
            public string MacAddress { get; set; }
            public bool Audio { get; set; }
        }

        private static List<IDeviceData> Detect(params DeviceInfo[] devices)
        {
            var detector = new VsdkDeviceDetector(1000, false);
            var found = new List<IDeviceData>();
            ((IDeviceDetector)detector).Detected += (s, e) => found.Add(e.DeviceData);
            MethodInfo callback = typeof(VsdkDeviceDetector).GetMethod("DeviceFinderDeviceDetected", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var device in devices)
            {
                callback.Invoke(detector, new object[] { device });
            }

            return found;
        }

        [Fact]
        public void DetectedGateway_PrefersItsHttpsUrl_AndKeepsThePortOfItsUrl()
        {
            var gateway = new FoundDevice
            {
                IPAddress = "192.0.2.10",
                URL = "http://192.0.2.10:8080",
                AllURLs = new[] { "http://192.0.2.10:8080", null, "HTTPS://192.0.2.10:8443" },
                Name = "VSG 1",
                Description = "gateway",
                Type = DeviceTypeEnum.dteBSG,
                ProgID = VsdkDeviceDetector.BSG,
                SubType = DeviceSubtypeEnum.dseTranscoder,
                MacAddress = "00-07-5f-00-00-01",
                Audio = true,
            };

            var data = Detect(gateway).Single();

            Assert.Equal("192.0.2.10:8080", data.IpAddress);
            Assert.Equal("HTTPS://192.0.2.10:8443", data.Url);
            Assert.True(data.SupportsHttps);
            Assert.Equal(new[] { "http://192.0.2.10:8080", "HTTPS://192.0.2.10:8443" }, data.AllUrls);
            Assert.Equal("dteBSG", data.DeviceType);
            Assert.Equal(251, data.DeviceTypeId);
            Assert.Equal(StreamProcessingType.Transcoder, data.ProcessingType);
            Assert.Equal("VSG 1", data.DisplayName);
            Assert.Equal("00-07-5f-00-00-01", data.MacAddress);
            Assert.True(data.SupportsAudio);
        }

        [Fact]
        public void DetectedCamera_KeepsItsOwnUrl_AndGetsNoTypeName()
        {
            var camera = new FoundDevice
            {
                IPAddress = "192.0.2.20",
                URL = "rcpp://192.0.2.20:1756",
                AllURLs = new[] { "rcpp://192.0.2.20:1756", "https://192.0.2.20" },
                Type = DeviceTypeEnum.dteDinionIP,
                ProgID = "GCA.VIP.DeviceProxy",
                SubType = DeviceSubtypeEnum.dseTransmitter,
            };
            var other = new FoundDevice
            {
                IPAddress = "192.0.2.21",
                URL = "http://192.0.2.21",
                AllURLs = new[] { "http://192.0.2.21" },
                Type = DeviceTypeEnum.dteBSG,
                ProgID = "GCA.ONVIF.DeviceProxy",
            };

            var data = Detect(camera, other);

            Assert.Equal("192.0.2.20", data[0].IpAddress);
            Assert.Equal("rcpp://192.0.2.20:1756", data[0].Url);
            Assert.True(data[0].SupportsHttps);
            Assert.Equal("dteUnknown", data[0].DeviceType);
            Assert.Equal(StreamProcessingType.Transmitter, data[0].ProcessingType);
            Assert.Equal(string.Empty, data[1].DeviceType);
            Assert.False(data[1].SupportsHttps);
        }

        [Fact]
        public void DeviceWithoutAllUrls_FallsBackToItsUrl_AndDeviceWithoutAddressIsSkipped()
        {
            var device = new SingleUrlDevice { IPAddress = "192.0.2.30", URL = "https://192.0.2.30", Type = DeviceTypeEnum.dteBSG, ProgID = VsdkDeviceDetector.BSG };
            var noAddress = new SingleUrlDevice { IPAddress = string.Empty, URL = "http://unknown" };

            var data = Detect(noAddress, device).Single();

            Assert.Equal(new[] { "https://192.0.2.30" }, data.AllUrls);
            Assert.Equal("https://192.0.2.30", data.Url);
            Assert.True(data.SupportsHttps);
        }

        [Fact]
        public void Start_WithoutDetectedHandler_IsRefused_AndNothingIsDetecting()
        {
            IDeviceDetector detector = new VsdkDeviceDetector(1000, true);

            Assert.Throws<ArgumentGuardException>(() => detector.Start());
            Assert.False(detector.IsDetecting);
            detector.Stop();
        }
    }
}
