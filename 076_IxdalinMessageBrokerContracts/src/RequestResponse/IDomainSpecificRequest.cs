namespace Ixdalin.MessageBroker.Contracts.RequestResponse
{
    /// <summary>
    /// A request meant for the consumers of one domain only (see the domain message filter).
    /// </summary>
    public interface IDomainSpecificRequest : IRequest
    {
        /// <summary>
        /// Gets the identifier of the domain the request is meant for.
        /// </summary>
        string DomainId { get; }
    }
}
