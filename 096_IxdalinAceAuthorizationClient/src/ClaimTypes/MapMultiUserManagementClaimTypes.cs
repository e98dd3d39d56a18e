/*
 * Claim types for three roles (administrator, operator and control room) under the shared claims
 * prefix.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.Ace.Authorization.Client.ClaimTypes
{
    [ExcludeFromCodeCoverage]
    public static class MapMultiUserManagementClaimTypes
    {
        /// <summary>
        /// Goes between the prefix and the role, giving for example ClaimsPrefix +
        /// '/mmum_operator'.
        /// </summary>
        private const string _prefix = "/mmum_";
        public const string Administrator = $"{GeneralClaimTypes.ClaimsPrefix}{_prefix}administrator";
        public const string Operator = $"{GeneralClaimTypes.ClaimsPrefix}{_prefix}operator";
        public const string ControlRoom = $"{GeneralClaimTypes.ClaimsPrefix}{_prefix}controlroom";
    }
}
