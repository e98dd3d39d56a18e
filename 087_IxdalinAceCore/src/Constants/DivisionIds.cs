namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Constant division IDs (entities with a fixed, not randomly generated ID).
	/// </summary>
	public static class DivisionIds
	{
		/// <summary>
		/// Assigned to all entities with no division assigned: Mobile Access Cards, the MAC, etc.
		/// </summary>
		public const string Common = "FF0000D300000002";
	}
}
