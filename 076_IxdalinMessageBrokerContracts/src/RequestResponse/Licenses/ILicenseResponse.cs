/*
 * Response listing LicenseResponse key/value pairs, each kept non-null by its constructor.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    using System.Collections.Generic;
    using Payloads;

    public interface ILicenseResponse : IResponse
    {
        IList<LicenseResponse> LicenseValues { get; }
    }
}
