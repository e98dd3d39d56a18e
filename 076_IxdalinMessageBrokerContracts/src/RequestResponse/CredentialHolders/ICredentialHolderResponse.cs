using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    /// <summary>
    /// Answers an <see cref="ICredentialHolderRequest"/> or <see cref="IBulkCredentialHolderRequest"/>.
    /// </summary>
    public interface ICredentialHolderResponse : IResponse
    {
        IList<CredentialHolder> CredentialHolders { get; }
    }
}
