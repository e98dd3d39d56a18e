using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Factories
{
    /// <summary>
    /// Factory for <see cref="License" /> objects.
    /// </summary>
    public static class LicenseFactory
    {
        /// <summary>
        /// Create a license object.
        /// </summary>
        /// <param name="key">The license key.</param>
        /// <param name="value">The license value.</param>
        /// <returns>The license object.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the key is null.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the value is null.</exception>
        public static License CreateLicense(string key, string value)
        {
            // Empty keys are rejected as well as null, still as ArgumentNullException.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException(nameof(key));
            }

            // The value must be non-empty too; no format check is done on it.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Key and value are stored unchanged.
            return new License
            {
                Key = key,
                Value = value,
            };
        }
    }
}
