namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Command types for device commands.
	/// </summary>
	public static class DeviceCommandsId
	{
		/// <summary>
		/// Retrieve the device status (offline/online).
		/// </summary>
		public const string GetDeviceStatus = "GetDeviceStatus";
	}
}
