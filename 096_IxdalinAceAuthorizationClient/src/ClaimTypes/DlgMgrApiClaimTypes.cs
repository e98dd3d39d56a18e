/*
 * Claim types gating CanUseEventViewer and CanUseRpsApiConfigEditor access, each the shared claims
 * prefix plus a lowercase segment.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.Ace.Authorization.Client.ClaimTypes
{
    [ExcludeFromCodeCoverage]
    public static class DlgMgrApiClaimTypes
    {
        public const string CanUseEventViewer = $"{GeneralClaimTypes.ClaimsPrefix}/canuseeventviewer";
        public const string CanUseRpsApiConfigEditor = $"{GeneralClaimTypes.ClaimsPrefix}/canuserpsapiconfigeditor";
    }
}
