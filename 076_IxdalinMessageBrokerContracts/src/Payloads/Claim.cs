/*
 * Bond schema holding one claim as a type string and a value string.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using Bond;

    [Schema]
    public sealed class Claim
    {
        [Id(0)]
        public string Type { get; set; }

        [Id(1)]
        public string Value { get; set; }
    }
}
