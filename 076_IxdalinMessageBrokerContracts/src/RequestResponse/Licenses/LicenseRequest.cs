/*
 * Bond request schema carrying a list of string keys, declared to Bond as a List.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses
{
    using System.Collections.Generic;

    using Bond;

    [Schema]
    public sealed class LicenseRequest : IRequest
    {
        [Id(0)]
        [Type(typeof(List<string>))]
        public IList<string> Keys { get; set; }
    }
}
