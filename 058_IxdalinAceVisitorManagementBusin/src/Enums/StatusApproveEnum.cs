namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// Approve host enum
    /// </summary>
    public enum StatusApproveEnum
    {
        /// <summary>
        /// When we in the waiting approve by host.
        /// </summary>
        Waiting,

        /// <summary>
        /// When visit approved by host.
        /// </summary>
        Approve,

        /// <summary>
        /// When visit denied by host.
        /// </summary>
        Deny
    };
}
