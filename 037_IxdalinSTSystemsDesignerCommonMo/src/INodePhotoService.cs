/*
 * Returns a node's photo as a tuple of a string and bytes, either from a cache or asynchronously.
 */
using System;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface INodePhotoService
    {
        Tuple<string, byte[]> GetCachedPhotoDataForNode(Node node);

        Task<Tuple<string, byte[]>> GetPhotoDataForNodeAsync(Node node);
    }
}
