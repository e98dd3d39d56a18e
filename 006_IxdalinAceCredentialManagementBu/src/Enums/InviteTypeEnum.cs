namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// Contains all Types for Invite
    /// </summary>
    public enum InviteTypeEnum
    {
        /// <summary>
        /// Cardholder
        /// </summary>
        Cardholder,
        /// <summary>
        /// Installer
        /// </summary>
        Installer,
    }
}
