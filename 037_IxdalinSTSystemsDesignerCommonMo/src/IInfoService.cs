/*
 * Returns a node's NodeInfo directly, or the IInfoProvider chosen for that node.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IInfoService
    {
        NodeInfo GetInfo(Node node);

        IInfoProvider GetInfoProvider(Node node);
    }
}
