/*
 * Request carrying license key strings as an IEnumerable sequence.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    using System.Collections.Generic;

    public interface ILicenseRequest : IRequest
    {
        IEnumerable<string> Keys { get; }
    }
}
