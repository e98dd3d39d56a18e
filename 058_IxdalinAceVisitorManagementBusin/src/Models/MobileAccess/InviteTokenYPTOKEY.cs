/*
 * Invite reply from the token library: Err holds its error text, Regid and both tokens must be
 * present, and the other fields are copied from settings before a deep link is built.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    public class InviteTokenYPTOKEY
    {
        public string Err { get; set; }
        public string Regid { get; set; }
        public string UserToken { get; set; }
        public string DelegatorToken { get; set; }
        public string Version { get; set; }
        public string DelegatorAddress { get; set; }
        public string OrgSmartContractAddr { get; set; }
        public string CompanyName { get; set; }
        public string RegServerAddress { get; set; }
        public string BcId { get; set; }
    }
}
