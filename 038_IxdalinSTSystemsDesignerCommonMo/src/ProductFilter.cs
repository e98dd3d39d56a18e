/*
 * Narrows a product list by walking taxonomy aspects and keeping the products whose aspect value
 * matches the value stored in property history. It also picks a product selector from a product
 * attribute. Filter calls GetSelector on each round, so a selector with OverrideFilter set stops
 * the narrowing.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
	using System.Collections.Generic;
	using System.Linq;
	using Ixdalin.ST.SystemsDesigner.Foundation;

	internal class ProductFilter : IProductFilter
	{
		private const string DefaultSelectorType = "Default";
		private readonly IPropertyHistory _history;
		private readonly ITaxonomyPropertyHelper _taxonomyPropertyHelper;
		private readonly IProductSelectorsFactory _selectorsFactory;
		private readonly int _productSelectorAttributeId;

		public ProductFilter(IPropertyHistory history, ITaxonomyPropertyHelper taxonomyPropertyHelper, IModelHelper modelHelper, IProductSelectorsFactory selectorsFactory)
		{
			ArgumentChecker.ThrowIfNullFast(modelHelper);
			_history = history;
			_taxonomyPropertyHelper = taxonomyPropertyHelper;
			_selectorsFactory = selectorsFactory;
			_productSelectorAttributeId = modelHelper.GetAttributeId("PrefferedProductSelector");
		}

		public List<ProductInfo> Filter(
				Node parent,
				List<ProductInfo> products,
				InterfaceInfo[] interfacesInfo,
				bool parentDependent,
				bool skipSelectorCheck)
		{
			var i = 0;

			// The loop ends at one product, or at a selector that overrides filtering unless
			// skipSelectorCheck is set. It also returns early when the aspects run out or when a
			// stored value would leave no product.
			while (products.Count != 1 && (skipSelectorCheck || !this.GetSelector(products).OverrideFilter))
			{
				var someProduct = products.First();
				// Aspect positions come from the first product, offset by its taxonomy shift; e.g.
				// a shift of 2 makes step 0 read aspect index 2.
				var taxShift = _taxonomyPropertyHelper.GetTaxonomyPositionShift(someProduct);

				if (i + taxShift >= someProduct.Taxonomy.Aspects.Count)
				{
					return products;
				}

				var taxonomyAspect = someProduct.Taxonomy.Aspects[i + taxShift];

				var property = _taxonomyPropertyHelper.GetPropertyByAspectId(someProduct, taxonomyAspect.AspectId);
				// Passing null reads history that is not tied to a parent.
				var preffered = _history.Get<string>(interfacesInfo, property, parentDependent ? parent : null);

				// Without a stored value this aspect leaves the list unchanged, and the next
				// aspect is tried.
				if (preffered != null)
				{
					// Each product is matched through its own shifted aspects, finding the aspect
					// mapped to the same property and comparing its ValueId with the stored value.
					var newProducts = products.Where(s => s.Taxonomy.Aspects.Skip(_taxonomyPropertyHelper.GetTaxonomyPositionShift(s))
							                                  .FirstOrDefault(a => _taxonomyPropertyHelper.GetPropertyByAspectId(s, a.AspectId) == property)?.ValueId == preffered).ToList();

					if (newProducts.Count == 0)
					{
						return products;
					}

					products = newProducts;
				}

				i++;
			}

			return products;
		}

		public IProductSelector GetSelector(List<ProductInfo> products)
		{
			var selectorTypes = products.Select(p => this.GetSelectorType(p)).Distinct().ToList();
			// With mixed selector types the first distinct type wins, and an empty list uses
			// Default.
			var selectorType = selectorTypes.Count > 0 ? selectorTypes.First() : DefaultSelectorType;
			return _selectorsFactory.Create(selectorType, this);
		}

		private string GetSelectorType(ProductInfo product)
		{
			if (!product.Attributes.TryGet(_productSelectorAttributeId, out string selectorInfo))
			{
				return DefaultSelectorType;
			}

			return this.RemoveContextInfo(selectorInfo);
		}

		private string RemoveContextInfo(string selectorInfo)
		{
			// Text from the first '(' onward is dropped, e.g. "Name(x)" becomes "Name".
			return !selectorInfo.Contains('(') ? selectorInfo : selectorInfo.Substring(0, selectorInfo.IndexOf('('));
		}
	}
}
