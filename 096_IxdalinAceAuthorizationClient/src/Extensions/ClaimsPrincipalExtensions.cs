/*
 * Extension checks on a ClaimsPrincipal: whether any claim type carries the shared claims prefix,
 * and whether a granted-division claim with a given key and value is already present.
 */
using System;
using System.Security.Claims;
using System.Linq;
using Ixdalin.Ace.Authorization.Client.ClaimTypes;

namespace Ixdalin.Ace.Authorization.Client.Extensions
{
    public static class ClaimsPrincipalExtensions
    {
        public static bool HasIxdalinClaim(this ClaimsPrincipal claimsPrincipal)
        {
            // This is a substring match on the type, so any claim whose type contains the prefix
            // text anywhere counts; claim values are ignored.
            return claimsPrincipal.HasClaim(c => c.Type.Contains("http://boschsecurity.com/claims"));
        }

        /// <summary>
        /// Check whether division claim is set correctly
        /// </summary>
        /// <param name="claimsPrincipal">Claims principal</param>
        /// <param name="value">$"{int},\'{guid}\'". e.g. $"{division.Key},\'{division.Value}\'"</param>
        public static bool HasIxdalinDivisionClaim(this ClaimsPrincipal claimsPrincipal, string value)
        {
            var divisions = claimsPrincipal.Claims.Where(c => c.Type == GeneralClaimTypes.GrantedDivision);
            var nums = value.Split(',');
            if (nums.Length == 2)
            {
                foreach (var claim in divisions)
                {
                    var src = claim.Value.Split(',');
                    // Both parts are compared exactly and case-sensitively, e.g. value 3,'abc'
                    // matches claim 3,'abc' but not 3,'ABC'; a value or claim that does not split
                    // into exactly two parts never matches.
                    if (src.Length == 2 && nums[0] == src[0] && nums[1] == src[1])
                    {
                    return true;
                    }
                }
            }

            return false;
        }

    }
}
