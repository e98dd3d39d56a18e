/*
 * Byte codes for a walk test: active, or restored with all, some or none tested.
 */
namespace Ixdalin.MAP.Communication.Common
{
    public enum WalkTestConditionTypes : byte
    {
        Active = 0,
        RestoredAllTested = 1,
        RestoredSomeTested = 2,
        RestoredNotTested = 3
    }
}
