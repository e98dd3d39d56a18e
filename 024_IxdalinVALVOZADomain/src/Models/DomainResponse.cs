namespace Ixdalin.VALVOZA.Domain.Models;

/// <summary>
/// Outcome of saving a unit of work: successful, or failed with a DomainError.
/// </summary>
public sealed class DomainResponse
{
    private DomainResponse(DomainError? error) => Error = error;

    public static DomainResponse Success { get; } = new(null);

    public bool Successful => Error is null;

    public DomainError? Error { get; }

    /// <summary>
    /// The code follows HTTP status codes, e.g. 409 for a concurrency conflict, 500 otherwise.
    /// </summary>
    public static DomainResponse Failed(int code, Exception exception) => new(new DomainError(code, exception));
}
