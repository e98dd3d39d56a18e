/*
 * Literal tokens, each wrapped in double braces, that template text carries and that are matched
 * by their exact string value.
 */
namespace Ixdalin.Ace.VisitorManagement.Common.Common
{
    public static class PlaceholdersTemplate
    {
        public const string FirstName = "{{FirstName}}";

        public const string LastName = "{{LastName}}";

        public const string HostFirstName = "{{HostFirstName}}";

        public const string HostLastName = "{{HostLastName}}";

        public const string ExpArrivalDate = "{{ExpArrivalDate}}";

        public const string ArrivalDate = "{{ArrivalDate}}";

        public const string QrcodeLink = "{{QrcodeLink}}";

        public const string InviteLink = "{{InviteLink}}";

        public const string CompanyName = "{{CompanyName}}";

        /// <summary>
        /// The constant name differs from its token text: templates must contain {{VisitorID}}, not
        /// {{VisitorUniqueID}}.
        /// </summary>
        public const string VisitorUniqueID = "{{VisitorID}}";

        public const string ListOfVisit = "{{ListOfVisit}}";
    }
}
