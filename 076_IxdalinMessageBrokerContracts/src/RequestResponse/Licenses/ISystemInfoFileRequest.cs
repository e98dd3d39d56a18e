/*
 * Request for a system info file, describing the product by family, subfamily and four unsigned
 * version parts.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    public interface ISystemInfoFileRequest : IRequest
    {
        uint MajorVersion { get; }

        uint MinorVersion { get; }

        uint PatchVersion { get; }

        uint BuildVersion { get; }

        string ProductFamily { get; }

        string ProductSubFamily { get; }
    }
}
