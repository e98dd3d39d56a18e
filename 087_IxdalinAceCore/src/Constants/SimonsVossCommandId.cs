namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Command types implemented by SV devices.
	/// </summary>
	public static class SimonsVossCommandId
	{
		/// <summary>
		/// Whitelist activation command.
		/// </summary>
		public const string ActivateWhitelist = "ActivateWhitelist";

		/// <summary>
		/// Whitelist deactivation command.
		/// </summary>
		public const string DeactivateWhitelist = "DeactivateWhitelist";

		/// <summary>
		/// Delete parameter with the SV user IDs directly, bypassing the whitelist.
		/// </summary>
		public const string DeleteWhitelist = "DeleteWhitelist";

		/// <summary>
		/// Synchronize the gateway with the SV backend (SV-net).
		/// </summary>
		public const string SynchronizeWhitelist = "SynchronizeWhitelist";

		/// <summary>
		/// Command for reader configuration.
		/// </summary>
		public const string ConfigureSimonsVossReader = "ConfigureSimonsVossReader";
	}
}
