namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Constant card usage type IDs.
	/// </summary>
	public static class CardUsageTypeIds
	{
		/// <summary>
		/// Personal card.
		/// </summary>
		/// <remarks>
		/// This is the default card usage type. Used if no card usage type is explicitly defined.
		/// </remarks>
		public const string PersonalCard = "FF00011A00000001";

		/// <summary>
		/// Parking card.
		/// </summary>
		public const string ParkingCard = "FF00011A00000002";

		/// <summary>
		/// Virtual card.
		/// </summary>
		public const string VirtualCard = "FF00011A00000003";

		/// <summary>
		/// Temporary card.
		/// </summary>
		public const string TemporaryCard = "FF00011A00000004";

		/// <summary>
		/// Alert card.
		/// </summary>
		public const string AlertCard = "FF00011A00000005";

		/// <summary>
		/// Cell phone virtual card.
		/// </summary>
		public const string CellphoneVirtualCard = "FF00011A00000006";
	}
}
