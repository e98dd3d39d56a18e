using Ixdalin.Ace.Core.Queries;

namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Command types implemented at doors.
	/// </summary>
	public static class DoorCommandsId
	{
		/// <summary>
		/// Request unlatching the door ("Funktionsaufruf").
		/// </summary>
		public const string GrantAccessInboundNormal = "DoorGrantAccessInboundNormal";

		/// <summary>
		/// Request unlatching the door with an extended duration ("A/B-Taster")
		/// </summary>
		public const string GrantAccessInboundExtended = "DoorGrantAccessInboundDoorExtended";

		/// <summary>
		/// Request unlatching the door in the opposite direction (entry request)
		/// </summary>
		public const string GrantAccessOutboundNormal = "DoorGrantAccessOutboundNormal";

		/// <summary>
		/// Request unlatching the door with an extended duration in the opposite direction (entry request B)
		/// </summary>
		public const string GrantAccessOutboundExtended = "DoorGrantAccessOutboundDoorExtended";


		/// <summary>
		/// Set the permanent open mode.
		/// </summary>
		public const string EnablePermanentOpen = "EnablePermanentOpen";

		/// <summary>
		/// Set the normal mode (revert permanent open/blocked mode).
		/// </summary>
		public const string DisablePermanentOpen = "DisablePermanentOpen";

		/// <summary>
		/// Set the door to blocked (reader is not powered).
		/// </summary>
		public const string Block = "DoorBlock";

		/// <summary>
		/// Revert the door to it's configured mode.
		/// </summary>
		public const string Unblock = "DoorUnblock";

		/// <summary>
		/// Restore the configured mode (unlock, supervised, normal).
		/// </summary>
		public const string RestoreConfiguration = "DoorRestoreConfiguration";

		/// <summary>
		/// Set the manual mode.
		/// </summary>
		public const string EnableManualMode = "EnableManualModeDoor";

		/// <summary>
		/// Reset the manual mode to normal mode.
		/// </summary>
		public const string DisableManualMode = "DisableManualModeDoor";
	}
}
