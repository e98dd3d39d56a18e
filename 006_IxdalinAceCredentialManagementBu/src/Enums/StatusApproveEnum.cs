namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// Contains all Status for approve
    /// </summary>
    public enum StatusApproveEnum
    {
        /// <summary>
        /// Not Accepted
        /// </summary>
        Waiting,
        /// <summary>
        /// Approved
        /// </summary>
        Approve,
        /// <summary>
        /// Rejected
        /// </summary>
        Deny
    }
}
