/*
 * Alarm statuses numbered 1 to 5; JSON carries the member names, not the numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixdalin.MessageBroker.Contracts.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AlarmStatus
    {
        New = 1,
        InProgress = 2,
        OnHold = 3,
        Closed = 4,
        Deleted = 5
    }
}
