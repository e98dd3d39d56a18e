/*
 * Invite token with public fields: invite ID, user type, a RegServerAddress and a thumbprint.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    public class InviteTokenIxdalin
    {
        public Guid InviteID;
        public string UserType;
        public string RegServerAddress;
        public string Thumbprint;
    }
}
