/*
 * Request carrying one CredentialHolderAuthorization payload, the same payload type as the add
 * request.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    using Payloads;

    public interface IUpdateCredentialHolderAuthorizationsRequest : IRequest
    {
        CredentialHolderAuthorization CredentialHolderAuthorization { get; }
    }
}
