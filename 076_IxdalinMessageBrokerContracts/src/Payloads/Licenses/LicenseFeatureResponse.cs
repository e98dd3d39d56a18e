/*
 * Bond response telling whether a license feature is activated, plus its name, version and feature
 * data at ordinals 0 to 3.
 */
using Bond;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Licenses
{
    [Schema]
    public class LicenseFeatureResponse
    {
        [Id(0)]
        public bool IsActivated { get; set; }

        [Id(1)]
        public string FeatureName { get; set; }

        [Id(2)]
        public string FeatureVersion { get; set; }

        [Id(3)]
        public LicenseFeature Feature { get; set; }
    }
}
