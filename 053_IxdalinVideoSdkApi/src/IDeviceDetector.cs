using System;

namespace Ixdalin.VideoSdkApi
{
  public interface IDeviceDetector
  {
    void Start();

    void Stop();

    /// <summary>
    /// GET ONLY
    /// </summary>
    bool IsDetecting { get; }

    /// <summary>
    /// Discovered device data
    /// </summary>
    event EventHandler<DeviceDataEventArgs> Detected;
  }
}
