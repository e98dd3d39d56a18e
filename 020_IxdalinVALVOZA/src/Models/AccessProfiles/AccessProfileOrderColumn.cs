namespace Ixdalin.VALVOZA.Models.AccessProfiles
{
    /// <summary>
    /// Represents enumeration of columns by which the list of Access profiles can be ordered. None - sort by default
    /// </summary>
    public enum AccessProfileOrderColumn
    {
        /// <summary>
        /// None is the first member, so it is the default value and means the default sort order.
        /// </summary>
        None,
        Name,
    }
}
