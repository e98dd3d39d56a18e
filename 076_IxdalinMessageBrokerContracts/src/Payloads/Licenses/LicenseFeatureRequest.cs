/*
 * Bond request identifying a license feature by name (ordinal 0) and version (1).
 */
using Bond;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Licenses
{
    [Schema]
    public class LicenseFeatureRequest
    {
        [Id(0)]
        public string FeatureName { get; set; }

        [Id(1)]
        public string FeatureVersion { get; set; }
    }
}
