/*
 * Derives names for nodes and products: full, brief and category names, a node's CTN, and a common
 * name across several products, either brief or not. It also builds names from taxonomy aspects.
 * Each aspect overload takes a node or a product, with or without an explicit language; where
 * language is optional it defaults to null.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IProductNameHander
    {
        string GetFullName(Node node, string language = null);

        string GetBriefName(Node node, string language = null);

        string GetCategoryName(Node node, string language = null);

        string GetCtn(Node node);

        string GetCommonName(IEnumerable<ProductInfo> nodes, bool brief);

        string GetNameByAspects(Node node, params string[] taxonomyAspects);

        string GetNameByAspects(string language, Node node, params string[] taxonomyAspects);

        string GetNameByAspects(ProductInfo product, params string[] taxonomyAspects);

        string GetNameByAspects(string language, ProductInfo product, params string[] taxonomyAspects);
    }
}
