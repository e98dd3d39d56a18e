/*
 * Carries just a concurrency token, which starts as an empty array rather than null.
 */
namespace Ixdalin.VALVOZA.Models.Devices;

public sealed record ChangeDeviceToSecureModel
{
    public byte[] ConcurrencyToken { get; init; } = [];
}
