/*
 * Reduces license key/value pairs to a LicenseModel: whether the "ismum" flag is set, a fixed user
 * limit and the largest "maxmappanels" count.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.VALVOZA.Infrastructure.Models;

namespace Ixdalin.VALVOZA.AMS.Integration.Extensions;

internal static class LicenseFeatureExtensions
{
    public static LicenseModel AsLicenseModel(this IReadOnlyList<License> licenses)
    {
        ArgumentNullException.ThrowIfNull(licenses);

        // The flag counts only when its value equals "True" ignoring case, so "true" and "TRUE"
        // match and "1" does not.
        var hasValvozaLicense = licenses.Any(x => string.Equals(x.Key, "ismum", StringComparison.InvariantCultureIgnoreCase)
            && string.Equals(x.Value, true.ToString(), StringComparison.InvariantCultureIgnoreCase));

        // Example: [ismum=true, maxmappanels=5, maxmappanels=12] gives 12. Without the flag the
        // count is 0, whatever maxmappanels holds. Each value goes through Convert.ToInt32, so a
        // non-numeric one throws.
        var mmpMaxLicense = hasValvozaLicense && licenses.Any(x =>
            x.Key == "maxmappanels") ? licenses.Where(x =>
                string.Equals(x.Key, "maxmappanels", StringComparison.InvariantCultureIgnoreCase))
            .Select(x => Convert.ToInt32(x.Value)).Max() : 0;

        // AMS cannot support max value, so set 20,000 for VALVOZA
        var maxUsers = Convert.ToInt32(hasValvozaLicense ? (20000) : 0);
        var maxMMP = Convert.ToInt32(mmpMaxLicense);

        return new LicenseModel
        {
            HasLicense = hasValvozaLicense,
            NumberOfUsers = maxUsers,
            NumberOfDevices = maxMMP
        };
    }
}
