/*
 * Result of a license feature import with no Bond schema: success flag, feature, version, error
 * text.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads.Licenses
{
    public class LicenseFeatureImportResult
    {
        public bool Success { get; set; }
        public string FeatureName { get; set; }
        public string FeatureVersion { get; set; }
        public string ErrorMessage { get; set; }
    }
}
