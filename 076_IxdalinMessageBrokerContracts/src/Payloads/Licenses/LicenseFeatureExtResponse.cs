/*
 * Bond schema matching LicenseFeatureResponse at ordinals 0 to 3, plus CurrentUsage at 4; Id
 * attributes fix each field's wire ordinal.
 */
using Bond;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Licenses
{
    [Schema]    
    public class LicenseFeatureExtResponse
    {
        [Id(0)]
        public bool IsActivated { get; set; }

        [Id(1)]
        public string FeatureName { get; set; }

        [Id(2)]
        public string FeatureVersion { get; set; }

        [Id(3)]
        public LicenseFeature Feature { get; set; }

        [Id(4)]

        public double CurrentUsage { get; set; }
    }
}
