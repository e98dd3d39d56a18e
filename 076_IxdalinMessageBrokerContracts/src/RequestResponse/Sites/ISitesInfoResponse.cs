/*
 * Response wrapping one SiteInfo record with id, validity hours and configured flag.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Sites
{
    using Payloads;

    public interface ISitesInfoResponse : IResponse
    {
        SiteInfo SiteInfo { get; }
    }
}
