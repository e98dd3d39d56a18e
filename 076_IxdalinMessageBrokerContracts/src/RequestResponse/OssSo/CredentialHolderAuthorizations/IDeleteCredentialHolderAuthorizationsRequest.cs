/*
 * Request to delete one credential holder authorization by its Guid; it also names the credential
 * holder id.
 */
using System;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.CredentialHolderAuthorizations
{
    public interface IDeleteCredentialHolderAuthorizationsRequest : IRequest
    {
        Guid Id { get; }

        string CredentialHolderId { get; }
    }
}
