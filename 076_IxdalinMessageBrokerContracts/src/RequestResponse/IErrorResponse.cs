namespace Ixdalin.MessageBroker.Contracts.RequestResponse
{
    /// <summary>
    /// A response that tells the requester why its request failed.
    /// </summary>
    public interface IErrorResponse
    {
        /// <summary>
        /// Gets the error code.
        /// </summary>
        int ErrorCode { get; }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        string ErrorMessage { get; }
    }
}
