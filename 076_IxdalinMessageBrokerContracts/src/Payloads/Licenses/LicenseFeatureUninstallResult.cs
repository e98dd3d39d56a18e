/*
 * Result of a license feature uninstall, with the same four fields as the import result.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads.Licenses
{
    public class LicenseFeatureUninstallResult
    {
        public bool Success { get; set; }
        public string FeatureName { get; set; }
        public string FeatureVersion { get; set; }
        public string ErrorMessage { get; set; }
    }
}
