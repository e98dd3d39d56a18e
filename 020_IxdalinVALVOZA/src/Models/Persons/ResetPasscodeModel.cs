/*
 * Request and response records for a passcode reset, each carrying a concurrency token that
 * defaults to an empty array rather than null.
 */
using System;

namespace Ixdalin.VALVOZA.Models.Persons;

public sealed record ResetPasscodeModel
{
    public byte[] ConcurrencyToken { get; set; } = Array.Empty<byte>();
}

public sealed record ResetPersonPasscodeResponse
{
    public byte[] NewConcurrencyToken { get; init; } = Array.Empty<byte>();
}
