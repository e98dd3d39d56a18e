/*
 * Immutable key/value pair whose constructor throws on a null key or value, so neither property is
 * ever null.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using System;

    public class LicenseResponse
    {
        public LicenseResponse(string key, string value)
        {
            this.Key = key ?? throw new ArgumentNullException(nameof(key));
            this.Value = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string Key { get; }

        public string Value { get; }
    }
}
