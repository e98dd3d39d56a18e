/*
 * Holds eight placeholder tokens, each a name wrapped in double braces. Text that contains these
 * tokens can be found and matched with the same constant strings.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate
{
    public static class PlaceholdersTemplate
    {
        /// <summary>
        /// The braces are part of each value, so a match needs the whole token and not just the
        /// bare name.
        /// </summary>
        public const string FirstName = "{{FirstName}}";
        public const string LastName = "{{LastName}}";
        public const string HostFirstName = "{{HostFirstName}}";
        public const string HostLastName = "{{HostLastName}}";
        public const string ExpArrivalDate = "{{ExpArrivalDate}}";
        public const string QrcodeLink = "{{QrcodeLink}}";
        public const string InviteLink = "{{InviteLink}}";
        public const string CompanyName = "{{CompanyName}}";
    }
}
