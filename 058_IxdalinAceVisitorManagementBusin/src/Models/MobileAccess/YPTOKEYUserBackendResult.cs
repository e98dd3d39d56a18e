namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    /// <summary>
    /// Property names match the registration server's JSON fields. state is compared against
    /// "pending" to derive the invite status.
    /// </summary>
    public class YPTOKEYUserBackendResult
    {
        public string id { get; set; }
        public string address { get; set; }
        public string state { get; set; }
        public string registrationId { get; set; }
        public string f_name { get; set; }
        public string l_name { get; set; }
        public string email { get; set; }
        public string company { get; set; }
        public string phone { get; set; }
    }
}
