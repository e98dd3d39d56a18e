using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.AreaTypes
{
    public interface IAreaTypesResponse : IResponse
    {
        IList<AreaType> AreaTypes { get; }
    }
}
