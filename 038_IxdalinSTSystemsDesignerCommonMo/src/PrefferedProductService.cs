/*
 * Chooses a default product for a parent node across several interfaces and records property
 * choices in the history. Candidates are ordered by taxonomy priority and then by id. The
 * history-based product filter narrows them, and the selector that the filter picks makes the
 * final choice.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
	using System.Linq;

	internal class PrefferedProductService : IPrefferedProductService
	{
		private readonly IPropertyHistory _history;
		private readonly IPortfolioService _portfolioService;
		private readonly IProductFilter _historyProductFilter;
		private readonly IDependentProduct _dependentProduct;

		public PrefferedProductService(
				IPropertyHistory history,
				IPortfolioService portfolioService,
				IProductFilter historyProductFilter,
				IDependentProduct dependentProduct)
		{
			_history = history;
			_portfolioService = portfolioService;
			_historyProductFilter = historyProductFilter;
			_dependentProduct = dependentProduct;
		}

		public ProductInfo GetPreffered(Node parent, InterfaceInfo[] interfacesInfo)
		{
			// Candidates must have a taxonomy and pass both the portfolio availability check and
			// the dependent-product check.
			var preffered = interfacesInfo
					.SelectMany(interfaceInfo => interfaceInfo.Products.Where(s => s.Taxonomy != null
					                                                               && _portfolioService.IsAvailable(parent, s)
					                                                               && _dependentProduct.IsAvailable(s, parent)))
					.OrderBy(s => s.Taxonomy.Priority)
					.ThenBy(s => s.Id)
					.ToList();

			// If no product passes, availability is ignored and every product with a taxonomy is
			// ranked instead.
			if (!preffered.Any())
			{
				preffered = interfacesInfo
						.SelectMany(interfaceInfo => interfaceInfo.Products.Where(s => s.Taxonomy != null))
						.OrderBy(s => s.Taxonomy.Priority)
						.ThenBy(s => s.Id)
						.ToList();
			}

			// History is read without the parent (parentDependent false), and the selector's
			// OverrideFilter check stays active.
			var filtered = _historyProductFilter.Filter(parent, preffered, interfacesInfo, false, false);
			var selector = _historyProductFilter.GetSelector(filtered);
			return selector.SelectProduct(parent, filtered, interfacesInfo);
		}

		public void StoreProperty<T>(InterfaceInfo[] interfacesInfo, string propertyId, T value, Node parent = null)
		{
			_history.Add(interfacesInfo, propertyId, value, parent);
		}
	}
}
