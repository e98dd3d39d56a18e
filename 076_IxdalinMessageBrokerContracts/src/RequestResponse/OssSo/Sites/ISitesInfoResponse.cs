/*
 * Reply carrying one SiteInfo payload for the sites info request.
 */
using Ixdalin.MessageBroker.Contracts.Payloads.OssSo;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.Sites
{
    public interface ISitesInfoResponse : IResponse
    {
        SiteInfo SiteInfo { get; }
    }
}
