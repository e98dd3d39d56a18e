namespace Ixdalin.MessageBroker.Contracts.RequestResponse.AccessAuthorizations
{
    using Ixdalin.MessageBroker.Contracts.Payloads;

    /// <summary>
    ///     Assign AccessAuthorization to Person request.
    /// </summary>
    /// <seealso cref="IRequest" />
    public class AssignAccessAuthorizationRequest : IRequest
    {
        /// <summary>
        ///     Gets or sets the AccessAuthorization identifier.
        /// </summary>
        /// <value>
        ///     The AccessAuthorization identifier.
        /// </value>
        public string AccessAuthorizationId { get; set; }

        /// <summary>
        ///     Gets or sets the person identifier.
        /// </summary>
        /// <value>
        ///     The person identifier.
        /// </value>
        public string PersonId { get; set; }

        /// <summary>
        ///     Gets or sets the user context.
        /// </summary>
        /// <value>The user context.</value>
        public UserContext UserContext { get; set; }
    }
}
