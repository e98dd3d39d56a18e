namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Command types implemented for digital inputs and outputs.
	/// </summary>
	public static class DigitalInputOutputCommandsId
	{
		/// <summary>
		/// Perform a status query for a digital input.
		/// </summary>
		public const string GetDigitalInput = "GetDigitalInput";

		/// <summary>
		/// Perform a status query for a digital output.
		/// </summary>
		public const string GetDigitalOutput = "GetDigitalOutput";

		/// <summary>
		/// Set a digital output.
		/// </summary>
		public const string SetDigitalOutput = "SetDigitalOutput";

		/// <summary>
		/// Clear a digital output.
		/// </summary>
		public const string ClearDigitalOutput = "ClearDigitalOutput";
	}
}
