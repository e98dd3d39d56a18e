/*
 * Pairs a visit ID with the email address for mobile access.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    public class MobileAccessEmail
    {
        public Guid VisitID { get; set; }
        public string Email { get; set; }
    }
}
