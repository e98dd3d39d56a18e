/*
 * Request to import a license, sent as the raw bytes of the file.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    public interface IImportLicenseFileRequest : IRequest
    {
        byte[] File { get; }
    }
}
