namespace Ixdalin.MessageBroker.Contracts.RequestResponse.AccessAuthorizations
{
    /// <summary>
    /// Plain result of a change to an access authorization. It has no Id, unlike the person and
    /// card responses, so the caller cannot learn a new identifier from it.
    /// </summary>
    public class AccessAuthorizationModifiedResponse : IOperationResponse, IErrorResponse
    {
        /// <summary>
        ///     Gets or sets a value indicating wether the operation was successful.
        /// </summary>
        /// <value>
        ///     <c>true</c> if success, otherwise, <c>false</c>.
        /// </value>
        public bool Success { get; set; }

        /// <summary>
        ///     Gets or sets the error code.
        /// </summary>
        /// <value>
        ///     The error code.
        /// </value>
        public int ErrorCode { get; set; }

        /// <summary>
        ///     Gets or sets the error message.
        /// </summary>
        /// <value>
        ///     The error message.
        /// </value>
        public string ErrorMessage { get; set; }
    }
}
