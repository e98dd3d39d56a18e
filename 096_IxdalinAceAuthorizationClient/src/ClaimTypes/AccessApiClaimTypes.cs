/*
 * Claim-type strings for issuing door, reader, controller, system, special-door and DipDop
 * commands, each built as the shared claims prefix plus a lowercase path segment.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.Ace.Authorization.Client.ClaimTypes
{
    [ExcludeFromCodeCoverage]
    public static class AccessApiClaimTypes
    {
        /// <summary>
        /// Interpolating one const into another gives a compile-time constant, so these values can
        /// appear in attributes and switch cases.
        /// </summary>
        public const string CanIssueDoorCommands = $"{GeneralClaimTypes.ClaimsPrefix}/canissuedoorcommands";
        public const string CanIssueReaderCommands = $"{GeneralClaimTypes.ClaimsPrefix}/canissuereadercommands";
        public const string CanIssueControllerCommands = $"{GeneralClaimTypes.ClaimsPrefix}/canissuecontrollercommands";
        public const string CanIssueSystemCommands = $"{GeneralClaimTypes.ClaimsPrefix}/canissuesystemcommands";
        public const string CanIssueSpecialDoorCommands = $"{GeneralClaimTypes.ClaimsPrefix}/canissuespecialdoorcommands";
        public const string CanIssueDipDopCommands = $"{GeneralClaimTypes.ClaimsPrefix}/canissuedipdopcommands";
    }
}
