/*
 * Decides whether a product is available for a given parent node.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IDependentProduct
    {
        bool IsAvailable(ProductInfo product, Node parent);
    }
}
