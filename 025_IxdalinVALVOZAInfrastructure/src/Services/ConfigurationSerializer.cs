/*
 * Converts configuration values to and from JSON with one fixed set of System.Text.Json options.
 * Byte input is first turned into a string by the injected encoder and then parsed like text
 * input.
 */
using Ixdalin.VALVOZA.Domain.Services;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ixdalin.VALVOZA.Infrastructure.Services;

internal sealed class ConfigurationSerializer : IConfigurationSerializer
{
    private readonly JsonSerializerOptions _options;
    private readonly IEncoder _encoder;

    public ConfigurationSerializer(IEncoder encoder)
    {
        // Properties are written under their declared names, null properties are left out, and a
        // reference cycle is written as null instead of failing.
        _options = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null, // Keep original property names
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            WriteIndented = false,
            ReferenceHandler = ReferenceHandler.IgnoreCycles
        };
        _encoder = encoder ?? throw new ArgumentNullException(nameof(encoder));
    }

    public string Serialize(object value, Type type)
    {
        return JsonSerializer.Serialize(value, type, _options);
    }

    public object Deserialize(string value, Type type)
    {
        // A JSON literal null yields an empty string, so this method never returns null.
        return JsonSerializer.Deserialize(value, type, _options) ?? string.Empty;
    }

    public object Deserialize(byte[] value, Type type)
    {
        var json = _encoder.Decode(value);
        return Deserialize(json, type);
    }
}
