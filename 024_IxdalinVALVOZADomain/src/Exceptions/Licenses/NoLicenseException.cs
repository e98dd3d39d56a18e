using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Licenses;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class NoLicenseException : Exception
{
    public NoLicenseException()
    {
    }

    public NoLicenseException(string message)
        : base(message)
    {
    }

    public NoLicenseException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
