/*
 * Settings loaded from database rows on each call; Password is decrypted and sent to the token
 * library, and Serverpass is decrypted and paired with Account for Basic authentication.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    public class YPTOKEYBackendConfig
    {
        public string Account { get; set; }
        public string Password { get; set; }
        public string Serverpass { get; set; }
        public string CompanyName { get; set; }
        public string RegServerAddress { get; set; }
        public string BcId { get; set; }
        public string DelegatorAddress { get; set; }
        public string OrgSmartContractAddr { get; set; }
    }
}
