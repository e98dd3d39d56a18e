/*
 * Request to uninstall a license, sent as the raw bytes of the file.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    public interface IUninstallLicenseFileRequest : IRequest
    {
        byte[] File { get; }
    }
}
