namespace Ixdalin.VALVOZA.Models.Devices;

/// <summary>
/// Class is used by UI
/// </summary>
public class Checkable
{
    /// <summary>
    /// Check the status of device / group for UI
    /// </summary>
    public bool IsChecked { get; set; }
}
