/*
 * Holds the single claim type gating use of the integration API, under the shared prefix.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.Ace.Authorization.Client.ClaimTypes
{
    [ExcludeFromCodeCoverage]
    public static class IntegrationApiClaimTypes
    {
        public const string CanUseIntegrationApi = $"{GeneralClaimTypes.ClaimsPrefix}/canuseintegrationapi";
    }
}
