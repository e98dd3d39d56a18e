namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Container for constants for several keys in capabilities of a device.
	/// </summary>
	public static class DeviceCapabilitiesKeys
	{
		/// <summary>
		/// Available when the additional check is available: send an additional request for manual authorization after relay activation time.
		/// </summary>
		public const string ManualAuthorization = "DeviceCapabilitiesKeys.ManualAuthorization";
	}
}
