/*
 * Reply to reader acceptance: a CA certificate string and company ID.
 */
namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models
{
    public class AcceptReaderResponse
    {
        public string CertificateCA { get; set; }
        public string CompanyID { get; set; }
    }
}
