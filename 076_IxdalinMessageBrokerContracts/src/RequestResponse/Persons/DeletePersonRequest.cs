namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Persons
{
    using Ixdalin.MessageBroker.Contracts.Payloads;

    /// <summary>
    /// Request to delete the person with the given identifier on behalf of the user context.
    /// </summary>
    public class DeletePersonRequest : IRequest
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the user context.
        /// </summary>
        /// <value>The user context.</value>
        public UserContext UserContext { get; set; }
    }
}
