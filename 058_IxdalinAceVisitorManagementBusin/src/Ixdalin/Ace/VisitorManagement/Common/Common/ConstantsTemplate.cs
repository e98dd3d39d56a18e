/*
 * Names used to look up email and document templates; the two DOCX-named entries pair with
 * TemplateDocExt.
 */
namespace Ixdalin.Ace.VisitorManagement.Common.Common
{
    public static class ConstantsTemplate
    {
        public const string EmailTemplateAccessName = "MobileAccess";

        public const string EmailTemplateSetupName = "SetupAccess";

        public const string EmailTemplateVisitor = "VisitorInvite";

        public const string EmailTemplateInformHostAboutCheckin = "InformHostAboutCheckin";

        public const string EmailTemplateInformAboutPendingCards = "InformAboutPendingCards";

        public const string TemplateVisitorBadge = "VisitorBadgeDOCX";

        public const string TemplateVisitorPass = "VisitorPassDOCX";

        public const string TemplateTestEmail = "TestEmail";

        /// <summary>
        /// The extension text carries no leading dot, so a file name built from it needs the dot
        /// added.
        /// </summary>
        public const string TemplateDocExt = "docx";
    }
}
