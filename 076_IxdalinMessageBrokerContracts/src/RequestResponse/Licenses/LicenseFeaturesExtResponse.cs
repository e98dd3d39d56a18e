/*
 * Bond schema wrapping the list of extended license feature responses, with the list declared to
 * Bond as a concrete List.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    using System.Collections.Generic;

    using Bond;

    using Ixdalin.MessageBroker.Contracts.Payloads.Licenses;

    [Schema]
    public sealed class LicenseFeaturesExtResponse
    {
        [Id(0)]
        [Type(typeof(List<LicenseFeatureExtResponse>))]
        public IList<LicenseFeatureExtResponse> LicenseFeatureExtResponses { get; set; }
    }
}
