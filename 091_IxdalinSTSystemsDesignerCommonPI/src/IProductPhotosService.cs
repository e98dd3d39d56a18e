/*
 * Looks up a photo for a product name as a string-and-bytes pair, cached or asynchronously, with
 * Initialize taking the names.
 */
using System;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM;

public interface IProductPhotosService
{
    void Initialize(String[] productNames);
    Tuple<String, Byte[]> GetCachedPhotoDataByName(String productName);
    Task<Tuple<String, Byte[]>> GetPhotoDataByNameAsync(String productName);
}
