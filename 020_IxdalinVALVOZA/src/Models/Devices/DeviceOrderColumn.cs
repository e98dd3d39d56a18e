namespace Ixdalin.VALVOZA.Models.Devices
{
    /// <summary>
    /// Represents enumeration of columns by which the list of Devices can be ordered. None - sort by name
    /// </summary>
    public enum DeviceOrderColumn
    {
        /// <summary>
        /// None is the first member and default value; per the summary it sorts devices by name,
        /// like Name.
        /// </summary>
        None,
        Name,
        Description,
        Status,
        Username,
        IP,
        DeviceGroup,
        CreationDate,
        PanelId
    }
}
