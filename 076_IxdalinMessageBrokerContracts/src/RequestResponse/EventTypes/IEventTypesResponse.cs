using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.EventTypes
{
    public interface IEventTypesResponse : IResponse
    {
        IList<EventType> EventTypes { get; }

        PagingResponse PagingResponse { get; }
    }
}
