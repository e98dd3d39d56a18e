namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    /// <summary>
    /// Defines a user role in MAP which controls the available operations.
    /// </summary>
    public enum MapUserType
    {
        /// <summary>
        /// Standard Installer, permanent.
        /// </summary>
        InstallerStandard,

        /// <summary>
        /// Installer in one time use, valid for seven days.
        /// </summary>
        InstallerOneTimeUse,

        /// <summary>
        /// Installer temporary, valid for 30 days.
        /// </summary>
        InstallerTemporary,

        /// <summary>
        /// Standard User, permanent.
        /// </summary>
        UserStandard,

        /// <summary>
        /// User in one time use, valid for seven days.
        /// </summary>
        UserOneTimeUse,

        /// <summary>
        /// User temporary, valid for 30 days.
        /// </summary>
        UserTemporary
    }
}
