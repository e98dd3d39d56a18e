/*
 * Reply to a license import. It holds an overall success flag and per-feature import results, and
 * extends IErrorResponse.
 */
using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads.Licenses;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    public interface IImportLicenseFileResponse : IErrorResponse
    {
        bool Success { get; }

        IList<LicenseFeatureImportResult> LicenseFeaturesImportationResults { get; }
    }
}
