/*
 * Values for filling an email template for a visitor: the visitor's name, company and UniqueID,
 * the host's name and email, arrival and expected arrival and departure times, invite and redirect
 * links, a location and a visit list. LocalizedParameters carries fallback texts, and
 * EmailTemplateType holds the template's type.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate
{
    public class EmailUserTemplate
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string UniqueID { get; set; }
        public string HostFirstName { get; set; }
        public string HostLastName { get; set; }
        public string HostEmail { get; set; }
        public DateTimeOffset? ArrivalDate { get; set; }
        public DateTimeOffset? ExpArrivalDate { get; set; }
        public DateTimeOffset? ExpDepartureDate { get; set; }

        public EmailTemplateTypeEnum EmailTemplateType { get; set; }
        public string InviteLink { get; set; }
        public string RedirectInviteLink { get; set; }
        public string Location { get; set; }
        public LocalizedParameters LocalizedParameters { get; set; }
        public bool IsAttachedICalendarFile { get; set; }
        public string ListOfVisit { get; set; }
    }
}
