using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CommandTypes
{
    public interface ICommandTypesResponse : IResponse
    {
        IList<CommandType> CommandTypes { get; }

        PagingResponse PagingResponse { get; }
    }
}
