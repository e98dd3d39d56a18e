/*
 * Request to add a credential holder authorization, sent whole as one
 * CredentialHolderAuthorization payload.
 */
using Ixdalin.MessageBroker.Contracts.Payloads.OssSo;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.CredentialHolderAuthorizations
{
    public interface IAddCredentialHolderAuthorizationsRequest : IRequest
    {
        CredentialHolderAuthorization CredentialHolderAuthorization { get; }
    }
}
