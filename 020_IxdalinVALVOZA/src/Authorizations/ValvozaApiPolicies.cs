
namespace Ixdalin.VALVOZA.Authorizations
{
    /// <summary>
    /// Represents a list of VALVOZA API authorization policies.
    /// </summary>
    /// <remarks>
    /// This class does not represent the complete list of the policies. In addition to the predefined with here policies, there are other authorization policies that are generated automatically.
    /// (The methods that are followed by the <see cref="ResourceAttribute"/> or <see cref="PermissionAttribute"/> attributes)
    /// </remarks>
    internal static class ValvozaApiPolicies
    {
        /// <summary>
        /// The name of the persons policy.
        /// </summary>
        public const string PersonsPolicyName = "Has access to persons";

        /// <summary>
        /// The name of the devices policy.
        /// </summary>
        public const string DevicesPolicyName = "Has access to devices";

        /// <summary>
        /// The name of the synchronization policy.
        /// </summary>
        public const string SynchronizationPolicyName = "Has access to synchronization";

        /// <summary>
        /// Represents a name of the policy for any role.
        /// </summary>
        public const string AnyRolePolicyName = "AnyRolePolicyName";

        /// <summary>
        /// The name of the administrator policy.
        /// </summary>
        public const string AdministratorPolicyName = "AdministratorPolicyName";
    }
}
