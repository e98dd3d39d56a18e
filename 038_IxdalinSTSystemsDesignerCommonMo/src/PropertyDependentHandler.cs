namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Finds the products of an interface that fit a node's current property values: a product's
    /// "PropertyDependentProduct" attribute lists the values it needs ("Property=Value;..."), a
    /// product without it fits any values. Unless told otherwise, only products of the project's
    /// portfolio count.
    /// </summary>
    public class PropertyDependentHandler : IPropertyDependentHandler
    {
        private readonly IPortfolioService _portfolioService;
        private readonly int _propertyDependentProductAttribute;

        public PropertyDependentHandler(IModelHelper modelHelper, IPortfolioService portfolioService)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            _portfolioService = portfolioService;
            _propertyDependentProductAttribute = modelHelper.GetAttributeId("PropertyDependentProduct");
        }

        public bool GetPossibleProducts(Node node, InterfaceInfo i, out IEnumerable<ProductInfo> result, Node parent = null, bool ignorePortfolio = false)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(i);
            result = i.Products
                .Where(p => Fits(node, p))
                .Where(p => ignorePortfolio || _portfolioService.IsAvailable(parent ?? node, p))
                .ToList();
            return result.Any();
        }

        private bool Fits(Node node, ProductInfo product)
        {
            if (product.Attributes == null || !product.Attributes.TryGet(_propertyDependentProductAttribute, out string conditions) || string.IsNullOrEmpty(conditions))
            {
                return true;
            }

            return conditions.Split(';')
                .Select(c => c.Split('='))
                .Where(pair => pair.Length == 2)
                .All(pair => string.Equals(node.PropertyBag.GetProperty(pair[0].Trim())?.ToString(), pair[1].Trim()));
        }
    }
}
