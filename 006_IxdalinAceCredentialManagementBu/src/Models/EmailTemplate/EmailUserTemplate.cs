/*
 * Data for filling a user email: the recipient's title and names, the invite type, a mobile link,
 * and localized strings such as UndefinedName kept in a nested class.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate
{
    public class EmailUserTemplate
    {
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public EmailTemplateTypeEnum InviteType { get; set; }
        public string LinkMobile { get; set; }
        public LocalizedParameters LocalizedParameters { get; set; }
    }

    public class LocalizedParameters
    {
        public string UndefinedName { get; set; }
    }
}
