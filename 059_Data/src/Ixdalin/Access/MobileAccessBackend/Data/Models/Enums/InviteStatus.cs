namespace Ixdalin.Access.MobileAccessBackend.Data.Models.Enums;

/// <summary>
/// The invite status.
/// </summary>
public enum InviteStatus
{
    /// <summary>
    /// The new invite has been created.
    /// </summary>
    New,

    /// <summary>
    /// The invite has been accepted.
    /// </summary>
    Accepted
}
