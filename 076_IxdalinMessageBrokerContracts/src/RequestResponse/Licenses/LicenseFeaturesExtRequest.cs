/*
 * Bond schema wrapping a list of license feature requests, with the list declared to Bond as a
 * concrete List.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    using System.Collections.Generic;

    using Bond;

    using Ixdalin.MessageBroker.Contracts.Payloads.Licenses;

    [Schema]
    public sealed class LicenseFeaturesExtRequest
    {
        [Id(0)]
        [Type(typeof(List<LicenseFeatureRequest>))]
        public IList<LicenseFeatureRequest> LicenseFeatureRequests { get; set; }
    }
}
