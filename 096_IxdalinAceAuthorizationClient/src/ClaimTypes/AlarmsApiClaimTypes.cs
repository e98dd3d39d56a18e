/*
 * Claim-type strings for the four alarm categories, viewing the alarm change log and configuring
 * alarm categories, all under the shared claims prefix.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.Ace.Authorization.Client.ClaimTypes
{
    [ExcludeFromCodeCoverage]
    public static class AlarmsApiClaimTypes
    {
        public const string AlarmCategoryThreat = $"{GeneralClaimTypes.ClaimsPrefix}/alarmcategorythreat";
        public const string AlarmCategoryCritical = $"{GeneralClaimTypes.ClaimsPrefix}/alarmcategorycritical";
        public const string AlarmCategoryWarning = $"{GeneralClaimTypes.ClaimsPrefix}/alarmcategorywarning";
        public const string AlarmCategoryMaintenance = $"{GeneralClaimTypes.ClaimsPrefix}/alarmcategorymaintenance";
        public const string ViewAlarmsChangeLog = $"{GeneralClaimTypes.ClaimsPrefix}/viewalarmschangelog";
        /// <summary>
        /// The claim string ends in '/configalarms', not a segment matching the member name, so
        /// compare against the value.
        /// </summary>
        public const string ConfigAlarmCategories = $"{GeneralClaimTypes.ClaimsPrefix}/configalarms";
    }
}
