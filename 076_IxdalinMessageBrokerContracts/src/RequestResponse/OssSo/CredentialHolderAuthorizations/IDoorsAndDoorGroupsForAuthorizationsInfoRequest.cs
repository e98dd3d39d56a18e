/*
 * Request for the doors and door groups of the given authorizations, passed as a read-only list of
 * ids.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.CredentialHolderAuthorizations
{
    public interface IDoorsAndDoorGroupsForAuthorizationsInfoRequest : IRequest
    {
        IReadOnlyList<Guid> AuthorizationIds { get; }
    }
}
