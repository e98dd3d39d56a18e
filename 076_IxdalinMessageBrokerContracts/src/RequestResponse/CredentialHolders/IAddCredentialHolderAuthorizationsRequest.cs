/*
 * Request carrying a single CredentialHolderAuthorization payload, exposed read-only through this
 * interface.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    using Payloads;

    public interface IAddCredentialHolderAuthorizationsRequest : IRequest
    {
        CredentialHolderAuthorization CredentialHolderAuthorization { get; }
    }
}
