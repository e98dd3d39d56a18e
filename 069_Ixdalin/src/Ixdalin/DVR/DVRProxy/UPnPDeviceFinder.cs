/*
 * A COM-visible device finder that runs a UPnP control point and reports each discovered device to
 * every registered sink with its IP address, model description and model name. Start replaces any
 * earlier control point with one filtered by urnMatchFilter, and Stop detaches the handler and
 * drops it.
 */
using System.Runtime.InteropServices;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using Intel.UPNP;
using Interop.DVRProxyInterfaces;
using System.Diagnostics;

namespace Ixdalin.DVR.DVRProxy
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IUPnPDeviceFinder))]
    public class UPnPDeviceFinder : IUPnPDeviceFinder
    {
        /// <summary>
        /// A device with the basic device URN is skipped unless its lower-cased manufacturer
        /// contains a fixed substring. A sink that throws is traced and does not stop the others.
        /// </summary>
        private void OnAddedDevice(UPnPSmartControlPoint sender, UPnPDevice device)
        {
            const string deviceURN_VSDK = "urn:schemas-upnp-org:device:Basic:1";
            string manufacturer = device.Manufacturer;
            if (!manufacturer.ToLower().Contains("axis") && device.DeviceURN == deviceURN_VSDK)
            {
                return;
            } 

            // SyncList enumerates a copy, so sinks can be added or removed while notification is
            // in progress.
            foreach (IUPnPDeviceFinderSink eventSink in this.AddedDeviceEvent)
		    {
                try
    		    {
      			    eventSink.NewDeviceFound(device.RemoteEndPoint.Address.ToString(),
						    device.ModelDescription, device.ModelName);
                }
			    catch (System.Exception ex)
			    {
				    System.Diagnostics.Trace.WriteLine("UPnPDeviceFinder::OnAddedDevice() failed: " + ex);
                }
            }
        }

		public void Start(string urnMatchFilter)
		{
            Stop();
			this.controlPoint = new UPnPSmartControlPoint(this.OnAddedDevice, urnMatchFilter);
		}

		public void Stop()
		{
			if (this.controlPoint != null)
			{
				this.controlPoint.OnAddedDevice -= this.OnAddedDevice;
	            this.controlPoint = null;
			}
        }


		public void AddEventSink(IUPnPDeviceFinderSink eventSink)
		{
			this.AddedDeviceEvent.Add(eventSink);
		}
		
        public void RemoveEventSink(IUPnPDeviceFinderSink eventSink)
		{
			this.AddedDeviceEvent.Remove(eventSink);
		}

		#region Data Members

		SyncList<IUPnPDeviceFinderSink> AddedDeviceEvent = new SyncList<IUPnPDeviceFinderSink>();
        private UPnPSmartControlPoint controlPoint;

		#endregion
	}
}
