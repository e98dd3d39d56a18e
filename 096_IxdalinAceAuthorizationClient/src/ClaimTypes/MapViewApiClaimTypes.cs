/*
 * Claim types for viewing online swipes, viewing maps and changing maps, each the shared claims
 * prefix followed by a lowercase segment.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.Ace.Authorization.Client.ClaimTypes
{
    [ExcludeFromCodeCoverage]
    public static class MapViewApiClaimTypes
    {
        public const string ViewOnlineSwipe = $"{GeneralClaimTypes.ClaimsPrefix}/viewonlineswipe";
        public const string CanViewMaps = $"{GeneralClaimTypes.ClaimsPrefix}/canviewmaps";
        public const string CanChangeMaps = $"{GeneralClaimTypes.ClaimsPrefix}/canchangemaps";
    }
}
