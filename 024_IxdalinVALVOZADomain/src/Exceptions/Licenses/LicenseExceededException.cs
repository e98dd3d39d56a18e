using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Licenses;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class LicenseExceededException : Exception
{
    public LicenseExceededException()
    {
    }

    public LicenseExceededException(string message)
        : base(message)
    {
    }

    public LicenseExceededException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
