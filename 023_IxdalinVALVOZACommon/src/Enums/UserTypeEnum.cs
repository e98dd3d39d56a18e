/*
 * Lists six user kinds; each installer value is its matching user value plus three.
 */
namespace Ixdalin.VALVOZA.Common.Enums;

public enum UserTypeEnum
{
    UserStandard = 1,
    UserTemporary = 2,
    UserOneTime = 3,
    InstallerStandard = 4,
    InstallerTemporary = 5,
    InstallerOneTime = 6
}
