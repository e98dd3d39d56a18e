/*
 * Sort directions for a projection. None is last, so it equals 2, and the enum's default value 0
 * is Ascending.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public enum ProjectionSortingDirection
    {
        Ascending,
        Descending,
        None
    }
}
