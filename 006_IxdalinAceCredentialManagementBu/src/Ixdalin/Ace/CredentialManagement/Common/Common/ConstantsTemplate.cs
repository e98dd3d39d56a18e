/*
 * Holds three fixed template name strings.
 */
namespace Ixdalin.Ace.CredentialManagement.Common.Common
{
    public static class ConstantsTemplate
    {
        public const string MobileAccessName = "MobileAccess";
        /// <summary>
        /// The value "SetupAccess" differs from the constant's own name, so match on the value.
        /// </summary>
        public const string SetupMobileAccessName = "SetupAccess";
        public const string TemplateTestEmail = "TestEmail";
    }
}
