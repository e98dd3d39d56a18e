namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Persons
{
    /// <summary>
    ///     Person modified response.
    /// </summary>
    /// <seealso cref="Ixdalin.MessageBroker.Contracts.RequestResponse.IOperationResponse" />
    /// <seealso cref="Ixdalin.MessageBroker.Contracts.RequestResponse.IErrorResponse" />
    /// <seealso cref="IOperationResponse" />
    /// <seealso cref="IErrorResponse" />
    public class PersonModifiedResponse : IOperationResponse, IErrorResponse
    {
        /// <summary>
        ///     Identifier - Required for POST responses.
        /// </summary>
        /// <value>
        ///     The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating wether the operation was successful.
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
