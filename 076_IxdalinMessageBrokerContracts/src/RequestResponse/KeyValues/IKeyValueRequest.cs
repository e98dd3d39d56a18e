using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.KeyValues
{
    /// <summary>
    /// Asks for stored values by key, on behalf of a user, workstation and application.
    /// </summary>
    public interface IKeyValueRequest : IRequest
    {
        IList<string> Keys { get; }

        KeyValueContext Context { get; }
    }
}
