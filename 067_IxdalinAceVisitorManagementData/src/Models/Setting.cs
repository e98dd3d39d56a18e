namespace Ixdalin.Ace.VisitorManagement.Data.Models;

/// <summary>
/// Value is stored as raw bytes; any structure is up to the reader.
/// </summary>
public class Setting
{
    /// <summary>
    /// Unique Id
    /// </summary>
    public Guid SettingID { get; set; }

    /// <summary>
    ///  Value
    /// </summary>
    public byte[] Value { get; set; }
}
