using System;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.VideoSdkApi;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
	/// <summary>
	/// Display list item for ONVIF devices in main view (device detection list)
	/// </summary>
	public class ScanDeviceDataListItem
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ScanDeviceDataListItem"/> class.
		/// </summary>
		/// <param name="scannedDevice">The scanned device.</param>
		/// <exception cref="Ixdalin.Infrastructure.ArgumentGuard.ArgumentGuardException"></exception>
		public ScanDeviceDataListItem( IDeviceData scannedDevice )
		{
			ArgumentGuard.VerifyNullObject( scannedDevice, "scannedDevice" );
			DeviceData = scannedDevice;
			// This is copied once; renaming the device afterwards does not update this value.
			DisplayName = scannedDevice.DisplayName;

			// Throws UriFormatException when Url is null, relative or malformed, so the item
			// cannot be created for such a device.
			var uri = new Uri( scannedDevice.Url );
			NetworkAddress = uri.Host + ":" + uri.Port;
		}

		/// <summary>
		/// Gets or sets the display name of the scanDeviceItem.
		/// </summary>
		/// <value>
		/// The display name.
		/// </value>
		public string DisplayName { get; set; }

		/// <summary>
		/// Gets or sets the network address (URL host:port).
		/// </summary>
		/// <value>
		/// The network address.
		/// </value>
		public string NetworkAddress { get; set; }

		/// <summary>
		/// Gets the device data.
		/// </summary>
		/// <value>
		/// The device data.
		/// </value>
		public IDeviceData DeviceData { get; private set; }
	}
}
