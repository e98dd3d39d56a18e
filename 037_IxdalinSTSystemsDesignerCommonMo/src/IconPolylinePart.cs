/*
 * Another point-list icon part, likewise adding nothing beyond its base.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class IconPolylinePart : BasePointsListPart
    {
    }
}
