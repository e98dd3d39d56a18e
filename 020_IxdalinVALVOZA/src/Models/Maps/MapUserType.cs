namespace Ixdalin.VALVOZA.Models.Maps;

/// <summary>
/// An enum containing the Map user types.
/// </summary>
internal enum MapUserType
{
    /// <summary>
    /// Standard installer.
    /// </summary>
    InstallerStandard,

    /// <summary>
    /// One time use installer.
    /// </summary>
    InstallerOneTimeUse,

    /// <summary>
    /// Temporary installer.
    /// </summary>
    InstallerTemporary,

    /// <summary>
    /// Standard user.
    /// </summary>
    UserStandard,

    /// <summary>
    /// One time use user.
    /// </summary>
    UserOneTimeUse,

    /// <summary>
    /// Temporary user.
    /// </summary>
    UserTemporary
}
