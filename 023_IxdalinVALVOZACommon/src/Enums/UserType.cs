/*
 * Standard, temporary and one-time kinds for users (1–3) and installers (4–6); 0 matches none.
 */
namespace Ixdalin.VALVOZA.Common.Enums;

public enum UserType
{
    UserStandard = 1,

    UserTemporary = 2,

    UserOneTime = 3,

    InstallerStandard = 4,

    InstallerTemporary = 5,

    InstallerOneTime = 6
}
