/*
 * Reply holding credential holder authorizations and authorization infos as two read-only lists.
 * Receivers cannot add or remove entries through these properties.
 */
using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads.OssSo;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.CredentialHolderAuthorizations
{
    public interface ICredentialHolderAuthorizationsResponse : IResponse
    {
        IReadOnlyList<CredentialHolderAuthorization> CredentialHolderAuthorizations { get; }
        IReadOnlyList<AuthorizationInfo> AuthorizationInfos { get; }
    }
}
