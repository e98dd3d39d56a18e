namespace Ixdalin.Ace.VisitorManagement.Common.Enums
{
    /// <summary>
    /// Failure is zero, so an unset value reads as failure.
    /// </summary>
    public enum ResultCode
    {
        Failure = 0,

        Success = 1,

        /// <summary>
        /// No result: a reply that is not a result of the mobile access backend.
        /// </summary>
        None = 2
    }
}
