/*
 * Request to update a credential holder authorization by sending the whole
 * CredentialHolderAuthorization payload.
 */
using Ixdalin.MessageBroker.Contracts.Payloads.OssSo;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.CredentialHolderAuthorizations
{
    public interface IUpdateCredentialHolderAuthorizationsRequest : IRequest
    {
        CredentialHolderAuthorization CredentialHolderAuthorization { get; }
    }
}
