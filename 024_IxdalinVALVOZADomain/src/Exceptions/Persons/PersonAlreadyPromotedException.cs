using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonAlreadyPromotedException : Exception
{
    public PersonAlreadyPromotedException()
    {
    }

    public PersonAlreadyPromotedException(string message)
        : base(message)
    {
    }

    public PersonAlreadyPromotedException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
