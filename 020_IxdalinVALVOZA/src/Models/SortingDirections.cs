namespace Ixdalin.VALVOZA.Models;

/// <summary>
/// Represents the ways how sorted elements should be arranged.
/// </summary>
public enum SortingDirections
{
    /// <summary>
    /// Ascending order.
    /// </summary>
    Ascending,
    /// <summary>
    /// Descending order.
    /// </summary>
    Descending
}
