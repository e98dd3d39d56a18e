/*
 * Declares per-product lookups in both directions between aspect ids and properties, a selector
 * template for an aspect, and an integer position shift.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface ITaxonomyPropertyHelper
    {
        string GetTaxonomyPropertySelectorTemplate(ProductInfo product, string aspectId);

        int GetTaxonomyPositionShift(ProductInfo product);

        string GetPropertyByAspectId(ProductInfo product, string aspectId);

        string GetAspectIdByProperty(ProductInfo product, string property);
    }
}
