/*
 * Gets a node's icon data, either from a cache synchronously or through an asynchronous call.
 */
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface INodeIconService
    {
        NodeIconData GetCachedIconDataForNode(Node node);

        Task<NodeIconData> GetIconDataForNodeAsync(Node node);
    }
}
