using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonBadDeviceException : Exception
{
    public PersonBadDeviceException()
    {
    }

    public PersonBadDeviceException(string message)
        : base(message)
    {
    }

    public PersonBadDeviceException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
