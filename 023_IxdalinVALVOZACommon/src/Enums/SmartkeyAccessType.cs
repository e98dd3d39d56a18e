/*
 * Access modes numbered 1 to 3; a default value of 0 matches none of them.
 */
namespace Ixdalin.VALVOZA.Common.Enums;

public enum SmartkeyAccessType
{
    PINpadOnly = 1,

    TokenOnly = 2,

    PINpadAndToken = 3
}
