/*
 * Request with an optional site Guid; its setter makes it writable through this interface.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Sites
{
    using System;

    public interface ISitesInfoRequest : IRequest
    {
        Guid? Id { get; set; }
    }
}
