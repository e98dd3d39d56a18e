/*
 * Two-valued outcome code; Failure is 0 and so the default.
 */
namespace Ixdalin.VALVOZA.Common.Enums;

public enum ResultCode
{
    Failure,
    Success
}
