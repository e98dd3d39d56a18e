namespace Ixdalin.VALVOZA.Models.Enums;

/// <summary>
///     Enum for the ResultCode.
/// </summary>
public enum ResultCode
{
    /// <summary>
    ///     Encapsulated operation has failed.
    /// </summary>
    Failure = 0,

    /// <summary>
    ///     Encapsulated operation has succeeded.
    /// </summary>
    Success = 1
}
