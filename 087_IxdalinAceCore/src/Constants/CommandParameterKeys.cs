namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Available parameters for a command created by SendCommandAsync.
	/// </summary>
	public static class CommandParameterKeys
	{
		/// <summary>
		/// The command's primary device id parameter.
		/// </summary>
		public const string PrimaryDeviceId = "CommandParameterKeys.PrimaryDeviceId";

		/// <summary>
		/// The command's secondary device id parameter.
		/// </summary>
		public const string SecondaryDeviceId = "CommandParameterKeys.SecondaryDeviceId";

		/// <summary>
		/// The credential holder id parameter for credential holder bound commands.
		/// </summary>
		public const string CredentialHolderId = "CommandParameterKeys.CredentialHolderId";

		/// <summary>
		/// The credential id parameter for credential bound commands.
		/// </summary>
		public const string CredentialId = "CommandParameterKeys.CredentialId";

		/// <summary>
		/// The area id parameter, for example for commands like the counter command.
		/// </summary>
		public const string AreaId = "CommandParameterKeys.AreaId";

		/// <summary>
		/// The IsParkingAreaFlag is true if the counter command is sent for a counted parking area. 
		/// </summary>
		public const string IsParkingAreaFlag = "CommandParameterKeys.IsParkingAreaFlag";

		/// <summary>
		/// The add check (additional information about a decision) parameter for all commands.
		/// </summary>
		public const string AdditionalCheckInfo = "AdditionalCheckInfo";

		/// <summary>
		/// The correlation id parameter.
		/// Used to identify the command in an execution summary event.
		/// </summary>
		public const string CorrelationId = "CommandParameterKeys.CorrelationId";

		/// <summary>
		/// The expiration time parameter.
		/// </summary>
		public const string ExpirationTime = "CommandParameterKeys.ExpirationTime";

		/// <summary>
		/// The not before time parameter.
		/// </summary>
		public const string NotBeforeTime = "CommandParameterKeys.NotBeforeTime";
	}
}
