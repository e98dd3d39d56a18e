/*
 * Defines smartkey access modes: PIN pad, token, or both; numbering starts at one, so default zero
 * names no mode.
 */
namespace Ixdalin.VALVOZA.Common.Enums;

public enum SmartkeyAccessTypeEnum
{
    PINpadOnly = 1,
    TokenOnly = 2,
    PINpadAndToken = 3
}
