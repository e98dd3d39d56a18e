namespace Ixdalin.VALVOZA.Common.Models;

/// <summary>
/// Specifies the direction in which to sort items.
/// </summary>
public enum SortingDirections
{
	/// <summary>
	/// Sorts items in ascending order.
	/// </summary>
	Ascending,

	/// <summary>
	/// Sorts items in descending order.
	/// </summary>
	Descending
}
