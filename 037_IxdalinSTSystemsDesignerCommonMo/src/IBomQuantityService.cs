/*
 * Picks the IBomQuantityProvider that formats quantities for a given product.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IBomQuantityService
    {
        IBomQuantityProvider GetQuantityProvider(ProductInfo productInfo);
    }
}
