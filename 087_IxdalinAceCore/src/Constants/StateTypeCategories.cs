namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Used to categorize state types.
	/// </summary>
	public static class StateTypeCategories
	{
		/// <summary>
		/// Device connection state (online/offline).
		/// </summary>
		public const string ConnectionState = "StateTypeCategories.ConnectionState";

		/// <summary>
		/// Door state (locked/unlocked + open/closed).
		/// </summary>
		public const string DoorState = "StateTypeCategories.DoorState";

		/// <summary>
		/// Door mode (normal + permanent open/manual/blocked).
		/// </summary>
		public const string DoorMode = "StateTypeCategories.DoorMode";

		/// <summary>
		/// Digital input state (open/closed).
		/// </summary>
		public const string DigitalInputState = "StateTypeCategories.DigitalInputState";

		/// <summary>
		/// Digital output state (open/closed).
		/// </summary>
		public const string DigitalOutputState = "StateTypeCategories.DigitalOutputState";
	}
}
