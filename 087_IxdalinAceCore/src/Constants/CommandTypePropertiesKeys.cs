namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Defines the keys for properties of command type entities.
	/// </summary>
	public static class CommandTypePropertiesKeys
	{
		/// <summary>
		/// The name of the required permission to perform this command.
		/// </summary>
		public const string RequiredPermissionName = "CommandTypePropertiesKeys.RequiredPermissionName";
	}
}
