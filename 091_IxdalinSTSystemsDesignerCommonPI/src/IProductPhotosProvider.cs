/*
 * Returns photo bytes by file path, cached or asynchronously, and EnsurePhotosRelevant takes the
 * list of paths.
 */
using System;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM;

public interface IProductPhotosProvider
{
    void EnsurePhotosRelevant(String[] filePaths);

    Byte[] GetCachedPhotoData(String filePath);

    Task<Byte[]> GetPhotoDataAsync(String filePath);
}
