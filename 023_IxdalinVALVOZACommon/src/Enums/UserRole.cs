/*
 * User roles; None = 0 is the value of an unset role.
 */
namespace Ixdalin.VALVOZA.Common.Enums;

public enum UserRole
{
    None = 0,
    Administrator = 1,
    Operator = 2,
    ControlRoom = 3
}
