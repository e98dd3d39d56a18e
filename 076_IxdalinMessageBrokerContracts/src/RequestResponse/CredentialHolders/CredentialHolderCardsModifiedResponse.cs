namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    /// <summary>
    ///     Credential Holder cards modified response.
    /// </summary>
    /// <seealso cref="Ixdalin.MessageBroker.Contracts.RequestResponse.IOperationResponse" />
    /// <seealso cref="Ixdalin.MessageBroker.Contracts.RequestResponse.IErrorResponse" />
    /// <seealso cref="IOperationResponse" />
    /// <seealso cref="IErrorResponse" />
    public class CredentialHolderCardsModifiedResponse : IOperationResponse, IErrorResponse
    {
        /// <summary>
        ///     Gets or sets a value indicating whether the operation was successful.
        /// </summary>
        /// <value>
        ///     <c>true</c> if success; otherwise, <c>false</c>.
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
