namespace Ixdalin.MessageBroker.Contracts.RequestResponse.AccessAuthorizations
{
    using Ixdalin.MessageBroker.Contracts.Payloads;

    /// <summary>
    ///     AccessAuthorizations request.
    /// </summary>
    /// <seealso cref="IRequest" />
    public class AccessAuthorizationRequest : IRequest
    {
        /// <summary>
        ///     Gets or sets the AccessAuthorizations identifier.
        /// </summary>
        /// <value>
        ///     The AccessAuthorization identifier.
        /// </value>
        public string AccessAuthorizationId { get; set; }

        /// <summary>
        ///     Gets or sets the Person identifier.
        /// </summary>
        /// <value>
        ///     The Person identifier.
        /// </value>
        public string PersonId { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating wether to include the full details for the Mac device and the CredentialHolderTimeModels.
        /// </summary>
        /// <value>
        ///     <c>true</c> if includes full details; otherwise, <c>false</c>.
        /// </value>
        public bool? IncludeMac { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating wether to include the full details for the TimeModel.
        /// </summary>
        /// <value>
        ///     <c>true</c> if includes full details; otherwise, <c>false</c>.
        /// </value>
        public bool? IncludeTimeModel { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating wether to include the full details for the AccessAuthorizationEntrances.
        /// </summary>
        /// <value>
        ///     <c>true</c> if includes full details; otherwise, <c>false</c>.
        /// </value>
        public bool? IncludeEntrances { get; set; }

        /// <summary>
        ///     Gets or sets the paging request.
        /// </summary>
        /// <value>
        ///     The paging request.
        /// </value>
        public PagingRequest PagingRequest { get; set; }

        /// <summary>
        /// Identity of the user on whose behalf the query runs; like the other user contexts,
        /// nothing here checks it.
        /// </summary>
        public UserContext UserContext { get; set; }
    }
}
