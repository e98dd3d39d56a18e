namespace Ixdalin.Access.MobileAccessBackend.Data.Models;

/// <summary>
/// DB model for the Setting.
/// </summary>
public class Setting
{
    /// <summary>
    /// The GUID for the Setting.
    /// </summary>
    public Guid SettingId { get; set; }

    /// <summary>
    /// The Company name.
    /// </summary>
    public string CompanyID { get; set; }
}
