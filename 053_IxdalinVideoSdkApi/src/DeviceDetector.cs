/*
 * Base for device detectors that exposes IDeviceDetector through explicit members forwarding to
 * the protected abstract Start, Stop and IsDetecting. Subscribers are kept in one delegate field,
 * and the interface Start checks it with ArgumentGuard.VerifyNullObject before delegating, so a
 * handler must be attached before starting. Subclasses report each device through
 * RaiseDetectedEvent or TryRaiseDetectedEvent, which invoke every handler synchronously on the
 * calling thread with a new DeviceDataEventArgs.
 */
using System;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.VideoSdkApi
{
  public abstract class DeviceDetector : IDeviceDetector
  {
    protected EventHandler<DeviceDataEventArgs> DeviceDetectedEventHandler;

    protected abstract bool IsDetecting { get; }

    protected abstract void Start();

    protected abstract void Stop();

    void IDeviceDetector.Start()
    {
      ArgumentGuard.VerifyNullObject(this.DeviceDetectedEventHandler, "Event handler for the detected devices");
      this.Start();
    }

    void IDeviceDetector.Stop()
    {
      this.Stop();
    }

    bool IDeviceDetector.IsDetecting
    {
      get { return this.IsDetecting; }
    }

    event EventHandler<DeviceDataEventArgs> IDeviceDetector.Detected
    {
      add { this.Detected += value; }
      remove { this.Detected -= value; }
    }

    protected event EventHandler<DeviceDataEventArgs> Detected
    {
      add { this.DeviceDetectedEventHandler += value; }
      remove { this.DeviceDetectedEventHandler -= value; }
    }

    protected void RaiseDetectedEvent(IDeviceData deviceData)
    {
      ArgumentGuard.VerifyNullObject(deviceData, "device data");
      this.DeviceDetectedEventHandler?.Invoke(this, new DeviceDataEventArgs(deviceData));
    }

    protected void TryRaiseDetectedEvent(IDeviceData deviceData)
    {
      ArgumentGuard.VerifyNullObject(deviceData, "device data");
      this.DeviceDetectedEventHandler?.Invoke(this, new DeviceDataEventArgs(deviceData));
    }
  }
}
