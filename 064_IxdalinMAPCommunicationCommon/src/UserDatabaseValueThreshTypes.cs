/*
 * Byte flag: a user database value is below, or has reached, its threshold.
 */
namespace Ixdalin.MAP.Communication.Common
{
    public enum UserDatabaseValueThreshTypes : byte
    {
        BelowThreshold = 0,
        ReachedThreshold = 1
    }
}
