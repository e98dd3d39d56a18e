/*
 * Request carrying a read-only list of authorization Guids that cannot be modified through this
 * interface.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    using System;
    using System.Collections.Generic;

    public interface IDoorsAndDoorGroupsForAuthorizationsInfoRequest : IRequest
    {
        IReadOnlyList<Guid> AuthorizationIds { get; }
    }
}
