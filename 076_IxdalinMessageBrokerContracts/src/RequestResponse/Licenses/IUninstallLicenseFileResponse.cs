/*
 * Reply to a license uninstall, with an overall success flag and per-feature uninstall results; it
 * extends IErrorResponse.
 */
using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads.Licenses;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    public interface IUninstallLicenseFileResponse : IErrorResponse
    {
        bool Success { get; }

        IList<LicenseFeatureUninstallResult> LicenseFeaturesUninstallationResults { get; }
    }
}
