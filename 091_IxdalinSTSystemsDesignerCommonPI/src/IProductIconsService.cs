/*
 * Supplies icon data as strings by product name, from a cache or asynchronously, with Initialize
 * taking the names.
 */
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public interface IProductIconsService
    {
        void Initialize(string[] productNames);
        string GetCachedIconDataByName(string productName);
        Task<string> GetIconDataByNameAsync(string productName);
    }
}
