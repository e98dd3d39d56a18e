/*
 * Bond schema wrapping a list of license feature responses, with the list declared to Bond as a
 * concrete List.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    using System.Collections.Generic;

    using Bond;

    using Ixdalin.MessageBroker.Contracts.Payloads.Licenses;

    [Schema]
    public sealed class LicenseFeaturesResponse
    {
        [Id(0)]
        [Type(typeof(List<LicenseFeatureResponse>))]
        public IList<LicenseFeatureResponse> LicenseFeatureResponses { get; set; }
    }
}
