/*
 * Holds the single claim type that permits issuing intrusion commands, built from the shared
 * claims prefix.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.Ace.Authorization.Client.ClaimTypes
{
    [ExcludeFromCodeCoverage]
    public static class IntrusionClaimTypes
    {
        public const string CanIssueIntrusionCommands = $"{GeneralClaimTypes.ClaimsPrefix}/canissueintrusioncommands";
    }
}
