/*
 * Holds the one claim type that permits viewing the OssSo configurator, under the shared prefix.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.Ace.Authorization.Client.ClaimTypes
{
    [ExcludeFromCodeCoverage]
    public static class OssSoConfiguratorClaimTypes
    {
        public const string CanViewOssSoConfigurator = $"{GeneralClaimTypes.ClaimsPrefix}/canviewosssoconfigurator";
    }
}
