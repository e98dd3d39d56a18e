/*
 * Byte-backed enum naming four kinds of system user, numbered from zero.
 */
namespace Ixdalin.MAP.Communication.Common
{
    public enum SystemUserTypes : byte
    {
        ManufacturerUser = 0,
        DefaultInstaller = 1,
        RPSUser = 2,
        BISUser = 3
    }
}
