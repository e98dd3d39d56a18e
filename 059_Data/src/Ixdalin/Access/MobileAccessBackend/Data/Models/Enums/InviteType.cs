namespace Ixdalin.Access.MobileAccessBackend.Data.Models.Enums;

/// <summary>
/// The type of the default invites.
/// </summary>
public enum InviteType
{
    /// <summary>
    /// The cardholder invite type.
    /// </summary>
    Cardholder,

    /// <summary>
    /// The installer invite type.
    /// </summary>
    Installer
}
