/*
 * Response holding two read-only lists: credential holder authorizations, and AuthorizationInfo
 * records with names and descriptions.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    using System.Collections.Generic;
    using Payloads;

    public interface ICredentialHolderAuthorizationsResponse : IResponse
    {
        IReadOnlyList<CredentialHolderAuthorization> CredentialHolderAuthorizations { get; }

        IReadOnlyList<AuthorizationInfo> AuthorizationInfos { get; }
    }
}
