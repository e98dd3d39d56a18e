namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Container for constants for entity tags.
	/// </summary>
	public static class EntityTags
	{
		/// <summary>
		/// The integration tag is used to identify entities that are integrated from an external source, i.e. LDAP.
		/// </summary>
		public const string Integration = "Integration";
	}
}
