using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Factories
{
    /// <summary>
    /// Factory for <see cref="Claim" /> objects.
    /// </summary>
    public static class ClaimsFactory
    {
        /// <summary>
        /// Create a claim object.
        /// </summary>
        /// <param name="type">The claim type.</param>
        /// <param name="value">The claim value.</param>
        /// <returns>The claim object.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the type is null.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the value is null.</exception>
        public static Claim CreateClaim(string type, string value)
        {
            // Empty strings are rejected too, yet still reported as ArgumentNullException, so
            // callers catching ArgumentException see both cases.
            if (string.IsNullOrEmpty(type))
            {
                throw new ArgumentNullException(nameof(type));
            }

            // A claim with an empty value is refused the same way as a null one.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException(nameof(value));
            }

            // The claim holds the given strings as they are, with no trimming or case change.
            return new Claim
            {
                Type = type,
                Value = value,
            };
        }
    }
}
