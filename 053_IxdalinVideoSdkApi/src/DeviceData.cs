/*
 * Holds what is known about one discovered device. Every constructor chains down to the
 * seven-argument one, which passes the IP to ArgumentGuard.VerifyNullOrEmpty and sets defaults.
 * The wider overloads then overwrite the audio, ProgId, URL and HTTPS fields. Equality with any
 * IDeviceData rests on IP address and MAC address alone, and the hash mixes the same two values.
 */
using System.Collections.Generic;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.VideoSdkApi
{
  public sealed class DeviceData : IDeviceData
  {
    public DeviceData(string ip, int deviceTypeId, string deviceType, StreamProcessingType processingType, string macAddress, string displayName, string description)
    {
      ArgumentGuard.VerifyNullOrEmpty(ip, "IP address");

      this.IpAddress = ip;
      this.DeviceTypeId = deviceTypeId;
      this.DeviceType = deviceType;
      this.MacAddress = macAddress;
      this.ProcessingType = processingType;
      this.DisplayName = displayName;
      // Only Description is normalised: null becomes an empty string, while the other strings are
      // stored as given, null included.
      this.Description = description ?? string.Empty;
      // These are defaults for the short form, in which Url, AllUrls and
      // NetworkScanResponseDetails stay null; the longer constructors run this body first and then
      // overwrite them.
      this.SupportsAudio = false;
      this.SupportsHttps = false;
      this.ProgId = string.Empty;
    }

    public DeviceData(string ip, int deviceTypeId, string deviceType, string progId, StreamProcessingType processingType, string macAddress, string displayName,
      string description, bool supportsAudio, string url, IEnumerable<string> allUrls, bool supportsHttps)
      : this(ip, deviceTypeId, deviceType, processingType, macAddress, displayName, description)
    {
      this.SupportsAudio = supportsAudio;
      this.ProgId = progId;
      this.Url = url;
      this.AllUrls = allUrls;
      this.SupportsHttps = supportsHttps;
    }

    public DeviceData(string ip, int deviceTypeId, string deviceType, string progId, StreamProcessingType processingType, string macAddress, string displayName,
      string description, bool supportsAudio, string url, IEnumerable<string> allUrls, bool supportsHttps, string networkScanResponseDetails)
      : this(ip, deviceTypeId, deviceType, progId, processingType, macAddress, displayName, description, supportsAudio, url, allUrls, supportsHttps)
    {
        this.NetworkScanResponseDetails = networkScanResponseDetails;
    }

    public DeviceData(string ip, int deviceTypeId, string deviceType, string progId, StreamProcessingType processingType, string macAddress, string displayName,
      string description, bool supportsAudio, string url, IEnumerable<string> allUrls)
      :this(ip, deviceTypeId, deviceType, progId, processingType, macAddress, displayName, description, supportsAudio, url, allUrls, false)
    {
    }

    /// <summary>
    /// Copies the fields through the twelve-argument constructor; AllUrls is shared by reference,
    /// not cloned.
    /// </summary>
    public DeviceData(IDeviceData other)
        : this(other.IpAddress, other.DeviceTypeId, other.DeviceType, other.ProgId, other.ProcessingType, other.MacAddress, other.DisplayName,
        other.Description, other.SupportsAudio, other.Url, other.AllUrls, other.SupportsHttps)
    {
    }

    /// <summary>
    /// Copies every interface property except DisplayName, which is replaced by newDisplayName.
    /// </summary>
    public DeviceData(IDeviceData other, string newDisplayName)
        : this(other.IpAddress, other.DeviceTypeId, other.DeviceType, other.ProgId, other.ProcessingType, other.MacAddress, newDisplayName,
        other.Description, other.SupportsAudio, other.Url, other.AllUrls, other.SupportsHttps, other.NetworkScanResponseDetails)
    {
    }

    #region IDeviceData Members

    public string DisplayName { get; }

    public string Description { get; }

    /// <summary>
    /// This is settable, yet it feeds Equals and GetHashCode, so changing it while the instance is
    /// a hash key leaves it filed under its old hash.
    /// </summary>
    public string IpAddress { get; set; }

    public string MacAddress { get; }

    public int DeviceTypeId { get; }

    public string DeviceType { get; }

    public string ProgId { get; }

    public StreamProcessingType ProcessingType { get; }

    public string Url { get; }

    public IEnumerable<string> AllUrls { get; }

    public bool SupportsHttps { get; set; }

    public bool SupportsAudio { get; }

    public string NetworkScanResponseDetails { get; }


    #endregion IDeviceData Members

    public override string ToString()
    {
      if (!string.IsNullOrEmpty(this.IpAddress))
      {
        return this.IpAddress;
      }

      return "undefined";
    }

    /// <summary>
    /// A null or empty MAC leaves only the IP's hash; otherwise the two hashes are XORed. Null and
    /// empty MACs hash alike even though Equals tells them apart, which hashing permits.
    /// </summary>
    public override int GetHashCode()
    {
      int hash = this.IpAddress.GetHashCode();
      if (!string.IsNullOrEmpty(this.MacAddress))
      {
        hash ^= this.MacAddress.GetHashCode();
      }

      return hash;
    }

    public override bool Equals(object obj)
    {
      IDeviceData other = obj as IDeviceData;
      if (other == null)
      {
        return false;
      }

      // The static object.Equals treats two null MACs as equal but treats null and an empty string
      // as different.
      return Equals(this.IpAddress, other.IpAddress) && Equals(this.MacAddress, other.MacAddress);
    }
  }
}
