namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Constant entity IDs.
	/// </summary>
	public static class AreaIds
	{
		/// <summary>
		/// Assigned to a person if they are not in any area.
		/// </summary>
		public const string Unknown = "FF00000900000001";

		/// <summary>
		/// Assigned as an actual area. Used to move persons into area unknown.
		/// </summary>
		public const string Outside = "FF00000900000002";
	}
}
