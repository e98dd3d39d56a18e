namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Defines the keys for properties of credential entities.
	/// </summary>
	public static class CredentialPropertiesKeys
	{
		/// <summary>
		/// The credential number.
		/// </summary>
		public const string CredentialNo = "CredentialPropertiesKeys.CredentialNo";

		/// <summary>
		/// Code data property
		/// </summary>
		public const string CodeData = "CredentialHolderPropertiesKeys.CodeData";

		/// <summary>
		/// The credential holder assigned to this credential.
		/// </summary>
		public const string CredentialHolderId = "CredentialPropertiesKeys.CredentialHolderId";

		/// <summary>
		/// The date this credential becomes valid.
		/// </summary>
		public const string ValidFromDate = "CredentialPropertiesKeys.ValidFromDate";
		
		/// <summary>
		/// The date this credential becomes invalid.
		/// </summary>
		public const string ValidUntilDate = "CredentialPropertiesKeys.ValidUntilDate";
	}
}
