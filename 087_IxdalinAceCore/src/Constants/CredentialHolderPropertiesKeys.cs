using System;

namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Defines the keys for properties of credential holder entities.
	/// </summary>
	[Obsolete("Use real properties of the credential holder entity.")]
	public static class CredentialHolderPropertiesKeys
	{
		/// <summary>
		/// The sex property.
		/// </summary>
		public const string Sex = "CredentialHolderPropertiesKeys.Sex";

		/// <summary>
		/// The birth date property.
		/// </summary>
		public const string BirthDate = "CredentialHolderPropertiesKeys.BirthDate";

		/// <summary>
		/// The company name property.
		/// </summary>
		public const string CompanyName = "CredentialHolderPropertiesKeys.CompanyName";

		/// <summary>
		/// The personnel class/number property.
		/// </summary>
		public const string PersClass = "CredentialHolderPropertiesKeys.PersClass";
	}
}
