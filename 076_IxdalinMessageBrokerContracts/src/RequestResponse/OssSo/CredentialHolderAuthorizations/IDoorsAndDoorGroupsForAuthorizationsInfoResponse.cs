/*
 * Reply with the doors and door groups for the requested authorizations, gathered in one
 * DoorsAndDoorGroupsForAuthorizationsInfo payload.
 */
using Ixdalin.MessageBroker.Contracts.Payloads.OssSo;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.CredentialHolderAuthorizations
{
    public interface IDoorsAndDoorGroupsForAuthorizationsInfoResponse : IResponse
    {
        DoorsAndDoorGroupsForAuthorizationsInfo DoorsAndDoorGroupsForAuthorizationsInfo { get; }
    }
}
