/*
 * Request keyed by a credential holder's string id plus an optional Guid that may be null.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    using System;

    public interface ICredentialHolderAuthorizationsRequest : IRequest
    {
        string CredentialHolderId { get; }

        Guid? Id { get; }
    }
}
