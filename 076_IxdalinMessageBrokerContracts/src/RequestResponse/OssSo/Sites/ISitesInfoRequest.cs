/*
 * Request for site info; its Id is nullable and settable.
 */
using System;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.Sites
{
    public interface ISitesInfoRequest : IRequest
    {
        Guid? Id { get; set; }
    }
}
