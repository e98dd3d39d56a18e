/*
 * A certificate with its private and public key, each held as a string.
 */
namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models
{
    public class CertificateWithKeys
    {
        public string Certificate { get; set; }
        
        public string PrivateKey { get; set; }
        
        public string PublicKey { get; set; }
    }
}
