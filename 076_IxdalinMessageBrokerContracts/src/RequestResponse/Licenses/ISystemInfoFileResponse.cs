/*
 * Reply carrying the system info file as text content, plus its file extension.
 */
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    public interface ISystemInfoFileResponse : IResponse
    {
        string FileExtension { get; }

        string FileContent { get; }
    }
}
