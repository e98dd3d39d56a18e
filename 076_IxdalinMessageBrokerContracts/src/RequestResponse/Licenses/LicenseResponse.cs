/*
 * Bond response schema returning license values as a list, declared to Bond as a concrete List.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    using System.Collections.Generic;

    using Bond;

    using Ixdalin.MessageBroker.Contracts.Payloads;

    [Schema]
    public sealed class LicenseResponse : IResponse
    {
        [Id(0)]
        [Type(typeof(List<License>))]
        public IList<License> LicenseValues { get; set; }
    }
}
