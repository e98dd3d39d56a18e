using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Configurations;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class ConfigurationBadKeyException : Exception
{
    public ConfigurationBadKeyException()
    {
    }

    public ConfigurationBadKeyException(string message)
        : base(message)
    {
    }

    public ConfigurationBadKeyException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
