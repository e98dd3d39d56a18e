/*
 * Read-only view of one discovered device, except SupportsHttps, which callers can also set;
 * DeviceData implements it and compares instances by IpAddress and MacAddress.
 */
using System.Collections.Generic;

namespace Ixdalin.VideoSdkApi
{
  public interface IDeviceData
  {
    string DisplayName { get; }
    string Description { get; }
    string IpAddress { get; }
    string MacAddress { get; }
    int DeviceTypeId { get; }
    string DeviceType { get; }
    string ProgId { get; }
    StreamProcessingType ProcessingType { get; }
    string Url { get; }
    IEnumerable<string> AllUrls { get; }
    bool SupportsHttps { get; set; }
    bool SupportsAudio { get; }
    string NetworkScanResponseDetails { get; }
  }
}
