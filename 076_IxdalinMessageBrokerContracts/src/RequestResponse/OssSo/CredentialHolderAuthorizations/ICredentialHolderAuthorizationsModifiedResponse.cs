/*
 * Reply to an authorization change, carrying the modified CredentialHolderAuthorization as one
 * payload.
 */
using Ixdalin.MessageBroker.Contracts.Payloads.OssSo;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.CredentialHolderAuthorizations
{
    public interface ICredentialHolderAuthorizationsModifiedResponse : IResponse
    {
        CredentialHolderAuthorization CredentialHolderAuthorization { get; }
    }
}
