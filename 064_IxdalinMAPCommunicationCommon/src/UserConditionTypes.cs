/*
 * Byte codes marking a user as added, modified or deleted.
 */
namespace Ixdalin.MAP.Communication.Common
{
    public enum UserConditionTypes : byte
    {
        Added = 0,
        Modified = 1,
        Deleted = 2
    }
}
