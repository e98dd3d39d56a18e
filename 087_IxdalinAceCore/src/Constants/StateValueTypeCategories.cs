namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Used to categorize state value types.
	/// </summary>
	public static class StateValueTypeCategories
	{
		/// <summary>
		/// Device online.
		/// </summary>
		public const string ConnectionOnline = "StateValueTypeCategories.ConnectionOnline";

		/// <summary>
		/// Device offline.
		/// </summary>
		public const string ConnectionOffline = "StateValueTypeCategories.ConnectionOffline";

		/// <summary>
		/// Door state unknown.
		/// </summary>
		public const string DoorStateUnknown = "StateValueTypeCategories.DoorStateUnknown";

		/// <summary>
		/// Door state open.
		/// </summary>
		public const string DoorStateOpen = "StateValueTypeCategories.DoorStateOpen";

		/// <summary>
		/// Door state closed.
		/// </summary>
		public const string DoorStateClosed = "StateValueTypeCategories.DoorStateClosed";

		/// <summary>
		/// Door state locked.
		/// </summary>
		public const string DoorStateLocked = "StateValueTypeCategories.DoorStateLocked";

		/// <summary>
		/// Door state unlocked.
		/// </summary>
		public const string DoorStateUnlocked = "StateValueTypeCategories.DoorStateUnlocked";

		/// <summary>
		/// Door mode normal.
		/// </summary>
		public const string DoorModeNormal = "StateValueTypeCategories.DoorModeNormal";

		/// <summary>
		/// Door mode permanent open.
		/// </summary>
		public const string DoorModePermanentOpen = "StateValueTypeCategories.DoorModePermanentOpen";

		/// <summary>
		/// Door mode manual.
		/// </summary>
		public const string DoorModeManual = "StateValueTypeCategories.DoorModeManual";

		/// <summary>
		/// Door mode blocked.
		/// </summary>
		public const string DoorModeBlocked = "StateValueTypeCategories.DoorModeBlocked";

		/// <summary>
		/// Digital input set (active, on).
		/// </summary>
		public const string DigitalInputSet = "StateValueTypeCategories.DigitalInputSet";

		/// <summary>
		/// Digital input not set (inactive, off).
		/// </summary>
		public const string DigitalInputNotSet = "StateValueTypeCategories.DigitalInputNotSet";

		/// <summary>
		/// Digital output set (active, on).
		/// </summary>
		public const string DigitalOutputSet = "StateValueTypeCategories.DigitalOutputSet";

		/// <summary>
		/// Digital output not set (inactive, off).
		/// </summary>
		public const string DigitalOutputNotSet = "StateValueTypeCategories.DigitalOutputNotSet";

        /// <summary>
        /// digital input state: alarm
        /// </summary>
        public const string Alarm = "StateValueTypeCategories.Alarm";
    }
}
