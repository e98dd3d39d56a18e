using System.Text.Json;
using System.Text.Json.Serialization;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.Tests;

/// <summary>
/// Reads the contracts' EventType (get-only members, a constructor whose collection parameters are
/// IEnumerable) on the test's bus, which uses MassTransit's System.Text.Json serializer. MassTransit
/// keeps these options for the whole process, so VALVOZA's bus in this test writes event types with
/// it too.
/// </summary>
internal sealed class EventTypeJsonConverter : JsonConverter<EventType>
{
    public override EventType Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        using var document = JsonDocument.ParseValue(ref reader);
        var json = document.RootElement;
        string Text(string name) => json.TryGetProperty(name, out var value) ? value.GetString() : null;
        List<string> List(string name) => json.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.Array
            ? value.EnumerateArray().Select(x => x.GetString()).ToList()
            : null;

        return new EventType(Text("id"), Text("domainId"), Text("name"), Text("description"), List("tags"), null, List("categories"));
    }

    public override void Write(Utf8JsonWriter writer, EventType value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        writer.WriteString("id", value.Id);
        writer.WriteString("domainId", value.DomainId);
        writer.WriteString("name", value.Name);
        writer.WriteString("description", value.Description);
        writer.WritePropertyName("tags");
        JsonSerializer.Serialize(writer, value.Tags, options);
        writer.WritePropertyName("categories");
        JsonSerializer.Serialize(writer, value.Categories, options);
        writer.WriteEndObject();
    }
}
