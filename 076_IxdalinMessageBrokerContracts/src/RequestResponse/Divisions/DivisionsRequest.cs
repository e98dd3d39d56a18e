namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Divisions
{
    using Ixdalin.MessageBroker.Contracts.Payloads;

    /// <summary>
    ///     Divisions request.
    /// </summary>
    /// <seealso cref="Ixdalin.MessageBroker.Contracts.RequestResponse.IRequest" />
    public class DivisionsRequest : IRequest
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        /// <value>
        ///     The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the paging request.
        /// </summary>
        /// <value>
        ///     The paging request.
        /// </value>
        public PagingRequest PagingRequest { get; set; }
    }
}
