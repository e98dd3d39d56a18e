/*
 * Alarm priorities, Low 1 to High 3, serialized to JSON as names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixdalin.MessageBroker.Contracts.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AlarmPriority
    {
        Low = 1,

        Normal = 2,

        High = 3
    }
}
