/*
 * Builds a relative path to a data protection notice RTF file, chosen by the current culture's
 * language prefix.
 */
using System.Globalization;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    public static class PrivacyStatementResourceProvider
    {
        private const string PrivacyStatementPath = @"..\DataProtectionNotices\DataProtectionNotice_{0}.rtf";

        public static string PrivacyStatementResourceName
        {
            get
            {
                CultureInfo cultureInfo = CultureInfo.CurrentCulture;
                // For example, "de-DE" becomes "de", upper-cased below to give
                // DataProtectionNotice_DE.rtf; names of two characters or fewer are used whole.
                var shortISOLanguage = cultureInfo.Name.Length > 2 ? cultureInfo.Name.Substring(0, 2) : cultureInfo.Name;
                return string.Format(PrivacyStatementPath, shortISOLanguage.ToUpper(cultureInfo));
            }
        }
    }
}
