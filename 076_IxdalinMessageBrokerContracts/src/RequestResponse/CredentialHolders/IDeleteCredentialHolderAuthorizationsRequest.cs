/*
 * Request identifying one record by its Guid together with the credential holder's string id.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    using System;

    public interface IDeleteCredentialHolderAuthorizationsRequest : IRequest
    {
        Guid Id { get; }

        string CredentialHolderId { get; }
    }
}
