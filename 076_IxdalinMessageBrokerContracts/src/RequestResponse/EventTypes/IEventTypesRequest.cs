using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.EventTypes
{
    /// <summary>
    /// Asks a domain for its event types, a page at a time; each filter that is set narrows the result.
    /// </summary>
    public interface IEventTypesRequest : IDomainSpecificRequest
    {
        PagingRequest PagingRequest { get; }

        string Name { get; }

        string Tag { get; }

        string EventTypeId { get; }

        string Category { get; }
    }
}
