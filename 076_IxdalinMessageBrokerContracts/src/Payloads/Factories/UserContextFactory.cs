using System;
using System.Collections.Generic;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Factories
{
    /// <summary>
    /// Factory for <see cref="UserContext" /> objects.
    /// </summary>
    public static class UserContextFactory
    {
        /// <summary>
        /// Creates a user context object.
        /// </summary>
        /// <param name="username">The user name.</param>
        /// <param name="workstationName">The workstation name.</param>
        /// <param name="claims">The claims.</param>
        /// <param name="divisions">The granted divisions.</param>
        /// <returns>The user context object.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the username is null.</exception>
        public static UserContext CreateUserContext(
            string username,
            string workstationName = null,
            IList<Claim> claims = null,
            IDictionary<string, string> divisions = null)
        {
            // Only the user name is required; workstation, claims and divisions may be null.
            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentNullException(nameof(username));
            }

            // Claims and divisions are copied into new collections so the caller's later changes
            // do not leak in. Null inputs stay null, not empty, so readers must check for null.
            return new UserContext
            {
                UserName = username,
                WorkstationName = workstationName,
                Claims = claims == null ? null : new List<Claim>(claims),
                GrantedDivisions = divisions == null ? null : new Dictionary<string, string>(divisions),
            };
        }
    }
}
