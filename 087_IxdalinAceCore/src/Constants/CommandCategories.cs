namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Used when a command is sent from the front-end to the back-end. This defines the command the back-end will run.
	/// </summary>
	public static class CommandCategories
	{
		/// <summary>
		/// Access a door one-time.
		/// </summary>
		public const string SingleAccess = "CommandCategories.SingleAccess";

		/// <summary>
		/// Access a door for a longer time.
		/// </summary>
		public const string SingleAccessExtended = "CommandCategories.SingleAccessExtended";

		/// <summary>
		/// Grant access.
		/// </summary>
		public const string GrantAccess = "CommandCategories.GrantAccess";

		/// <summary>
		/// Deny access.
		/// </summary>
		public const string DenyAccess = "CommandCategories.DenyAccess";

		/// <summary>
		/// Change the door mode.
		/// </summary>
		public const string ChangeDoorMode = "CommandCategories.ChangeDoorMode";

		/// <summary>
		/// Set a digital output to high (on).
		/// </summary>
		public const string SetDigitalOutput = "CommandCategories.SetDigitalOutput";

		/// <summary>
		/// Set a digital output to low (off).
		/// </summary>
		public const string ClearDigitalOutput = "CommandCategories.ClearDigitalOutput";
	}
}
