namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// Inside object enum
    /// </summary>
    public enum StatusInOutEnum
    {
        /// <summary>
        /// Presence states of a visitor; values are implicit, so the order sets their numbers.
        /// </summary>
        Arriving,

        InHouse,

        OutHouse,

        Departured,

        /// <summary>
        /// Not a stored state: a visit is never set to it, so comparisons with it never match.
        /// </summary>
        Unknown = -1
    };
}
