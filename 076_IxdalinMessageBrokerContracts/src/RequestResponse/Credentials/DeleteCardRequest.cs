namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Credentials
{
    using Ixdalin.MessageBroker.Contracts.Payloads;

    /// <summary>
    ///     Delete card request.
    /// </summary>
    /// <seealso cref="Ixdalin.MessageBroker.Contracts.RequestResponse.IRequest" />
    /// <seealso cref="IRequest" />
    public class DeleteCardRequest : IRequest
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        /// <value>
        ///     The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the user context.
        /// </summary>
        /// <value>The user context.</value>
        public UserContext UserContext { get; set; }
    }
}
