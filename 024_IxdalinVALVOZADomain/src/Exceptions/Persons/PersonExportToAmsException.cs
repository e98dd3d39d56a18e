using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonExportToAmsException : Exception
{
    public PersonExportToAmsException()
    {
    }

    public PersonExportToAmsException(string message)
        : base(message)
    {
    }

    public PersonExportToAmsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
