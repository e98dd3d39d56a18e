using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Configurations;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class ConfigurationBadValueException : Exception
{
    public ConfigurationBadValueException()
    {
    }

    public ConfigurationBadValueException(string message)
        : base(message)
    {
    }

    public ConfigurationBadValueException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
