namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// Contains all Type for EmailTemplates
    /// </summary>
    public enum EmailTemplateTypeEnum
    {
        /// <summary>
        /// Invite for cardholders
        /// </summary>
        InviteCardholder,
        /// <summary>
        /// Invite for installers
        /// </summary>
        InviteInstaller,
    }
}
