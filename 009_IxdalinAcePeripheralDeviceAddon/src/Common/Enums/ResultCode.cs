/*
 * Two-valued outcome code; Error is an alias equal to Failure (0).
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Enums;

public enum ResultCode
{
    Failure = 0,
    Success = 1,
    Error = Failure
}
