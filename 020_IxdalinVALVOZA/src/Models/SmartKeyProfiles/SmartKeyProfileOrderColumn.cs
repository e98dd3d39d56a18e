namespace Ixdalin.VALVOZA.Models.SmartKeyProfiles
{
    /// <summary>
    /// Represents enumeration of columns by which the list of SmartKey profiles can be ordered. None - sort by default
    /// </summary>
    public enum SmartKeyProfileOrderColumn
    {
        /// <summary>
        /// None is the first member and default value, meaning the default sort order.
        /// </summary>
        None,
        Name,
    }
}
