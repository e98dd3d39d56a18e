/*
 * Request for credential holder authorizations by holder id, with a nullable Id that can be left
 * unset.
 */
using System;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.CredentialHolderAuthorizations
{
    public interface ICredentialHolderAuthorizationsRequest : IRequest
    {
        string CredentialHolderId { get; }

        Guid? Id { get; }
    }
}
