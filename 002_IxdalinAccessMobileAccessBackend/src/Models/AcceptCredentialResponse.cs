/*
 * Reply to a device accepting an invite: an error code, company name and ID, and root, CA and
 * device certificates as strings.
 */
namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models
{
    public class AcceptCredentialResponse
    {
        public string ErrorCode { get; set; }

        public string CompanyName { get; set; }

        public string CompanyID { get; set; }

        public string CertificateRoot { get; set; }

        public string CertificateCA { get; set; }

        public string DeviceCertificate { get; set; }
    }
}
