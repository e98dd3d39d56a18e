namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// Contains all Status for InviteStatus
    /// </summary>
    public enum InviteStatusEnum
    {
        /// <summary>
        /// Invitation is created but the the access credentials are not sent via mail
        /// </summary>
        New,
        /// <summary>
        /// Invitatation mail were sent and mobile app access and mobile app are ready to use
        /// </summary>
        Accepted,
        /// <summary>
        /// Invitatation mail were sent and mobile app access and mobile app are not use
        /// </summary>
        Deleted,
        Revoked
    }
}
