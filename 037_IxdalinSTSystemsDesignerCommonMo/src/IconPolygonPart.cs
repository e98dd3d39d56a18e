/*
 * Point-list icon part that adds no members of its own to its base.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class IconPolygonPart : BasePointsListPart
    {
    }
}
