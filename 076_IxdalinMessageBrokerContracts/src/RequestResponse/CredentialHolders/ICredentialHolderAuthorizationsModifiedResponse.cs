/*
 * Response returning a single CredentialHolderAuthorization payload through a read-only property.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    using Payloads;

    public interface ICredentialHolderAuthorizationsModifiedResponse : IResponse
    {
        CredentialHolderAuthorization CredentialHolderAuthorization { get; }
    }
}
