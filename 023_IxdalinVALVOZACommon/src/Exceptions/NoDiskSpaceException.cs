using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Common.Exceptions;

/// <summary>
/// ExcludeFromCodeCoverage keeps these pass-through constructors out of coverage reports.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class NoDiskSpaceException : Exception
{
    public NoDiskSpaceException() { }

    public NoDiskSpaceException(string message)
        : base(message) { }

    public NoDiskSpaceException(string message, Exception innerException)
        : base(message, innerException) { }
}
