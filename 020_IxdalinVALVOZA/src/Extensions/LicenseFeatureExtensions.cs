/*
 * Turns licence key/value pairs from the message broker into a LicenseModel: whether the product
 * is licensed, plus its user and device limits.
 */
using Ixdalin.VALVOZA.Infrastructure.Services;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.Extensions;

internal static class LicenseFeatureExtensions
{
    internal const int _maxNumberUsers = 20000;

    /// <summary>
    /// Turns licence key/value pairs into limits. Keys and values are compared ignoring case, so
    /// "IsValvoza"/"TRUE" still count as a licence.
    /// </summary>
    public static LicenseModel AsLicenseModel(this IReadOnlyList<License> licenses)
    {
        if (licenses == null) throw new ArgumentNullException(nameof(licenses));

        // The key checked is "ismum", and its value must match true.ToString(), i.e. "True".
        var hasLicense = licenses.Any(x => string.Equals(x.Key, "ismum", StringComparison.InvariantCultureIgnoreCase) && string.Equals(x.Value, true.ToString(), StringComparison.InvariantCultureIgnoreCase));
        // With several "maxmappanels" entries the largest wins; for example, values 10 and 25 give
        // 25. A non-numeric value makes Convert.ToInt32 throw FormatException. Without a licence,
        // or without that key, the count is 0.
        var numberOfDevices = hasLicense && licenses.Any(x => string.Equals(x.Key, "maxmappanels", StringComparison.InvariantCultureIgnoreCase)) ? licenses.Where(x => string.Equals(x.Key, "maxmappanels", StringComparison.InvariantCultureIgnoreCase)).Select(x => Convert.ToInt32(x.Value)).Max() : 0;
        // The user count is not read from the pairs: a licence always grants the fixed 20000.
        var numberOfUsers = hasLicense ? _maxNumberUsers : 0;

        return new LicenseModel
        {
            HasLicense = hasLicense,
            NumberOfUsers = numberOfUsers,
            NumberOfDevices = Convert.ToInt32(numberOfDevices)
        };
    }
}
