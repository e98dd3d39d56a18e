/*
 * Turns the Video SDK's COM device finder into a DeviceDetector. Start creates the finder on first
 * use, attaches DeviceFinderDeviceDetected and begins a scan bounded by the constructor's timeout;
 * Stop ends the scan, detaches the handler and releases the COM object. Each reported DeviceInfo
 * that carries an IP is mapped by GetDeviceData into a DeviceData and raised through the base
 * Detected event. Non-critical exceptions along that path go to VideoApiExceptionRaiser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Ixdalin.VideoSDK;
using Ixdalin.VideoSDK.Device;
using Ixdalin.Utilities;
using log4net;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.VideoSDK.GCALib;

namespace Ixdalin.VideoSdkApi
{
  public class VsdkDeviceDetector : DeviceDetector
  {
    private const string HttpsProtocol = "https";

    /// <summary>
    /// This ProgID is compared with DeviceInfo.ProgID, and only devices reporting it get a
    /// non-empty DeviceType.
    /// </summary>
    public const string BSG = "GCA.VIP.DeviceProxy";

    private readonly int timeout;
    private static readonly ILog Logger = LogManager.GetLogger(typeof(VsdkDeviceDetector));
    private DeviceFinderClass deviceFinder;
    private bool scanOverSubnet;
    private bool findDuplicatedIps = true;

    public VsdkDeviceDetector(uint timeout, bool scanOverSubnet)
    {
      this.timeout = (int)timeout;
      this.ScanOverSubnet = scanOverSubnet;
    }

    public bool FindDuplicatedIps
    {
        get { return findDuplicatedIps; }
        set { findDuplicatedIps = value; }
    }

    public bool ScanOverSubnet
    {
      get { return this.scanOverSubnet;}
      set { this.scanOverSubnet = value; }
    }

    /// <summary>
    /// Critical exceptions, as judged by ExceptionHandler.IsCritical, propagate unchanged; all
    /// others are handed to the registered raiser.
    /// </summary>
    private void DeviceFinderDeviceDetected(DeviceInfo deviceInfo)
    {
      try
      {
        this.DeviceFinderDeviceDetectedImp(deviceInfo);
      }
      catch (Exception ex) when (!ExceptionHandler.IsCritical(ex))
      {
        VideoApiExceptionRaiser.Raise(ex);
      }
    }

    private void DeviceFinderDeviceDetectedImp(DeviceInfo deviceInfo)
    {
      ArgumentGuard.VerifyNullObject(deviceInfo, "device info");

      // DeviceData requires an IP, so such devices are only logged and never raised.
      if (string.IsNullOrEmpty(deviceInfo.IPAddress))
      {
        Logger.InfoFormat("found device with no IP Address (Name: {0}, URL: {1})", deviceInfo.Name ?? "?", deviceInfo.URL ?? "?");

        return;
      }

      if (Logger.IsDebugEnabled)
      {
        Logger.DebugFormat(
          "Found device with IP Address {0,-15} - TypeId: {1,4}; Type: {2}; Name: {3}",
          deviceInfo.IPAddress,
          (int)deviceInfo.Type,
          deviceInfo.Type,
          deviceInfo.Name ?? "?");
      }

      this.TryRaiseDetectedEvent(this.GetDeviceData(deviceInfo));
    }

    private IDeviceData GetDeviceData(DeviceInfo deviceInfo)
    {
      string ipAddress = deviceInfo.IPAddress;

      if (Uri.TryCreate(deviceInfo.URL, UriKind.Absolute, out Uri uri) && uri.Port > 0 && !uri.IsDefaultPort && (uri.Scheme != "rcpp" || uri.Port != 1756)) 
      {
        ipAddress = $"{ipAddress}:{uri.Port}";
      }

      string deviceType = string.Empty;
      int deviceTypeId = (int)deviceInfo.Type;

      // DeviceType is "dteBSG" for a BSG-typed device with the proxy ProgID, "dteUnknown" for any
      // other known type with that ProgID, and empty otherwise.
      if (deviceInfo.Type != DeviceTypeEnum.dteUnknown && deviceInfo.ProgID == VsdkDeviceDetector.BSG)
      {
        deviceType = deviceTypeId == (int)DeviceTypeEnum.dteBSG ? DeviceTypeEnum.dteBSG.ToString() : DeviceTypeEnum.dteUnknown.ToString();
      }

      var deviceInfo2 = deviceInfo as IDeviceInfo2;

      // IDeviceInfo2 supplies all URLs minus nulls, so an empty list stays empty; a plain
      // DeviceInfo yields its single URL, or nothing when that URL is null.
      IEnumerable<string> allUrls = (deviceInfo is IDeviceInfo2
        ? deviceInfo2.AllURLs.Where(x => x != null)
        : null) ?? new []{ deviceInfo.URL }.Where(x => x != null);
      var supportsHttps = allUrls.Any(x => x.StartsWith(HttpsProtocol, StringComparison.OrdinalIgnoreCase));

      string finalDeviceUrl = deviceInfo.URL;

      // For BSG devices with an HTTPS URL, the first such URL replaces the primary one.
      if (deviceInfo.Type == DeviceTypeEnum.dteBSG && allUrls != null)
      {
          if (supportsHttps)
          {
              finalDeviceUrl = allUrls.FirstOrDefault(x => x.StartsWith(HttpsProtocol, StringComparison.OrdinalIgnoreCase));
              if (string.IsNullOrEmpty(finalDeviceUrl))
                  finalDeviceUrl = deviceInfo.URL;
          }
      }

      return new DeviceData(ipAddress, deviceTypeId, deviceType, deviceInfo.ProgID, (StreamProcessingType)deviceInfo.SubType, deviceInfo.MacAddress, deviceInfo.Name,
          deviceInfo.Description, deviceInfo.Audio, finalDeviceUrl, allUrls, supportsHttps);
    }

    /// <summary>
    /// Starts one detection run of the SDK's device finder; every device it reports arrives in
    /// DeviceFinderDeviceDetected. A run that is still going is left alone.
    /// </summary>
    protected override void Start()
    {
      if (this.IsDetecting)
      {
        return;
      }

      // The finder and its handler are set up only once, so repeated runs don't attach the handler
      // twice.
      if (this.deviceFinder == null)
      {
        this.deviceFinder = new DeviceFinderClass();
        this.deviceFinder.DeviceDetected += this.DeviceFinderDeviceDetected;
      }

      this.deviceFinder.StartDetect(this.timeout);
    }

    /// <summary>
    /// Ends the detection run and releases the device finder; a later Start creates a new one.
    /// </summary>
    protected override void Stop()
    {
      if (this.deviceFinder == null)
      {
        return;
      }

      this.deviceFinder.StopDetect();
      this.deviceFinder.DeviceDetected -= this.DeviceFinderDeviceDetected;
      // The handler is detached before the COM object is released, and the field is then cleared
      // so IsDetecting reports false and Start builds a fresh finder.
      Marshal.ReleaseComObject(this.deviceFinder);
      this.deviceFinder = null;
    }

    protected override bool IsDetecting
    {
      get { return this.deviceFinder != null && this.deviceFinder.IsDetecting; }
    }
  }
}
