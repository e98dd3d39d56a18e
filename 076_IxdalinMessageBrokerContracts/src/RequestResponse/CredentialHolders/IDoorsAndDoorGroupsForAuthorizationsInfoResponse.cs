/*
 * Response wrapping one DoorsAndDoorGroupsForAuthorizationsInfo payload, which holds the two
 * integer door counts.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    using Payloads;

    public interface IDoorsAndDoorGroupsForAuthorizationsInfoResponse : IResponse
    {
        DoorsAndDoorGroupsForAuthorizationsInfo DoorsAndDoorGroupsForAuthorizationsInfo { get; }
    }
}
