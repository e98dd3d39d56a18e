using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.Ace.Authorization.Client.ClaimTypes
{
    /// <summary>
    /// Every other claim type is built from ClaimsPrefix, and HasIxdalinClaim looks for it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class GeneralClaimTypes
    {
        internal const string ClaimsPrefix = "http://boschsecurity.com/claims";
        public const string UserName = $"{ClaimsPrefix}/username";
        public const string PersonId = $"{ClaimsPrefix}/personid";
        public const string UserId = $"{ClaimsPrefix}/userid";
        public const string GrantedDivision = $"{ClaimsPrefix}/granteddivision";
    }
}
