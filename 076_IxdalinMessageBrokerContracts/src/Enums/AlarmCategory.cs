/*
 * Alarm categories, written to JSON by name; no member has value zero.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixdalin.MessageBroker.Contracts.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AlarmCategory
    {
        Threat = 4,
        Critical = 3,
        Warning = 2,
        Maintenance = 1
    }
}
