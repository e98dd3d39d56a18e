using System;
using System.Threading;
using Ixdalin.OnvifCameraEventDriverTool.ViewModels;
using Ixdalin.VideoSdkApi;
using Xunit;

namespace Ixdalin.OnvifCameraEventDriverTool.Tests
{
    public class ScanVsgsViewModelTests
    {
        [Fact]
        public void ScanStartsDetectionSortsOutOtherDevicesAndStopsOnDispose()
        {
            var detector = new RecordingDetector();
            var scan = new ScanVsgsViewModel(detector, d => d.IpAddress);

            scan.ShowScanView();
            Assert.True(detector.Started.Wait(5000));
            detector.Raise(new DeviceData("10.0.0.5", 1, "dteDVR", StreamProcessingType.Receiver, "00:11:22:33:44:55", "Recorder", string.Empty));
            scan.Dispose();

            Assert.Empty(scan.ScannedDevices);
            Assert.Equal("Devices (0)", scan.ScannedVsgCount);
            Assert.True(detector.Stopped);
        }

        private class RecordingDetector : IDeviceDetector
        {
            public ManualResetEventSlim Started { get; } = new ManualResetEventSlim();

            public bool Stopped { get; private set; }

            public bool IsDetecting => Started.IsSet && !Stopped;

            public event EventHandler<DeviceDataEventArgs> Detected;

            public void Start()
            {
                Started.Set();
            }

            public void Stop()
            {
                Stopped = true;
            }

            public void Raise(IDeviceData device)
            {
                Detected?.Invoke(this, new DeviceDataEventArgs(device));
            }
        }
    }
}
