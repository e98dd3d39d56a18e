namespace Ixdalin.MessageBroker.Contracts.RequestResponse
{
    /// <summary>
    /// Represents a generic response provided for operations where a simple
    /// true/false indicator of the operation being successful is all that
    /// is required, and is not dealing with a true payload type (i.e. a set of
    /// DTOs).
    /// </summary>
    public interface IOperationResponse : IErrorResponse, IResponse
    {
        /// <summary>
        /// Gets a value indicating whether the operation was successful.
        /// </summary>
        bool Success { get; }
    }
}
