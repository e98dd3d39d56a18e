/*
 * Request to accept a reader, giving its ReaderSN, installer thumbprint, name and description.
 */
namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models
{
    public class ReaderAcceptRequest
    {
        public string ReaderSN { get; set; }

        public string InstallerThumbprint { get; set; }

        public string ReaderName { get; set; }

        public string ReaderDescription { get; set; }
    }
}
