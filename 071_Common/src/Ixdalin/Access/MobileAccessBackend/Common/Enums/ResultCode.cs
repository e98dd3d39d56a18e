namespace Ixdalin.Access.MobileAccessBackend.Common.Enums
{
    /// <summary>
    /// Result code.
    /// </summary>
    public enum ResultCode
    {
        /// <summary>
        /// Failure is listed first, so it is the default value, 0, for an unset ResultCode.
        /// </summary>
        Failure,
        Success,
    }
}
