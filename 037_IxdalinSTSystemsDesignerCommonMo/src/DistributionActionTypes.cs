/*
 * Enumerates eighteen distribution actions, numbered 0 to 17 in declaration order, so None is the
 * value of an unset field. Inserting a member renumbers every later one, for example Unknown at
 * 16.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public enum DistributionActionTypes
    {
        None,
        IncreaseSelf,
        IncreaseParent,
        IncreaseAuxParent,
        NavigateToBoundary,
        NavigateToSource,
        AlarmCurrent,
        AuxCurrent,
        Blockage,
        ConnectionLimit,
        DecreaseProductCount,
        IncreaseProductCount,
        DisableConfigure,
        DisableSelectProducts,
        Redistribute,
        Return,
        Unknown,
        UpAndDown,
    }
}
