/*
 * Builds, once at construction, a map from a country key to product availability statuses.
 * Statuses come first from product information items whose property is AvailabilityStatus and
 * whose value is a semicolon-separated country list. Each country in the map then gets an
 * Available entry for the products forced available there. Finally, the EmeaPortfolio list gets
 * Available for every product it still lacks.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
	using System.Collections.Generic;
	using System.Linq;
	using Ixdalin.ST.SystemsDesigner.Common.PIM;

	internal class PortfolioServiceCache
	{
		private readonly IModelHelper _helper;
		private readonly IProductInfoProvider _pim;
		private readonly int _forceAvailabilityAttributeId;

		public PortfolioServiceCache(IModelHelper helper, IProductInfoProvider pim)
		{
			_helper = helper;
			_pim = pim;
			this.ProductStatusByCountry = new Dictionary<string, List<ProductStatus>>();
			_forceAvailabilityAttributeId = helper.GetAttributeId("ForceAvailability");
			this.BuildCache();
		}

		public Dictionary<string, List<ProductStatus>> ProductStatusByCountry { get; }

		private IEnumerable<ProductStatus> AvailableDesignerProducts(string country)
		{
			return _helper.AllProducts.Where(s => this.ProductIsForcedToBeAvailable(country, s))
					.Select(s => new ProductStatus(s.Id, "Available"));
		}

		private bool ProductIsForcedToBeAvailable(
				string country,
				ProductInfo product)
		{
			if (product.Attributes.TryGet(_forceAvailabilityAttributeId, out string forceAvailability))
			{
				// "*" forces availability in every country. Otherwise the semicolon list is
				// compared ordinally, e.g. "DE;FR" matches FR but not fr. Without the attribute,
				// minor models count as forced.
				return forceAvailability.Equals("*", System.StringComparison.Ordinal)
						|| forceAvailability.Split(';').Any(c => c.Equals(country, System.StringComparison.Ordinal));
			}

			return product.Model.Type == ProductTypes.MinorModel;
		}

		private void BuildCache()
		{
			this.CachePimItems();
			this.CacheDesignerProducts();
			this.CacheNeutralPortfolio();
		}

		private void CachePimItems()
		{
			foreach (var item in _pim.GetAllItems().Where(p => p.Property == "AvailabilityStatus"))
			{
				var countries = item.Value.Split(';');
				// Every product with a matching Ctn gets one status per listed country, using the
				// item's first aspect as the status.
				var productIds = _helper.AllProducts.Where(p => p.Ctn == item.Ctn).Select(p => p.Id);

				foreach (var country in countries)
				{
					if (!this.ProductStatusByCountry.ContainsKey(country))
					{
						this.ProductStatusByCountry[country] = new List<ProductStatus>();
					}

					var aspect = item.Aspects[0];

					foreach (var id in productIds)
					{
						this.ProductStatusByCountry[country].Add(new ProductStatus(id, aspect));
					}
				}
			}
		}

		private void CacheDesignerProducts()
		{
			// Only countries already present from the information items receive forced products. A
			// product can hold two statuses in one list, and GetProductStatusByCountry takes the
			// first.
			foreach (var key in this.ProductStatusByCountry.Keys)
			{
				this.ProductStatusByCountry[key].AddRange(this.AvailableDesignerProducts(key));
			}
		}

		private void CacheNeutralPortfolio()
		{
			// Requires an EmeaPortfolio entry from the earlier steps, since the indexer throws
			// when the key is absent.
			var projectCountryPortfolio = this.ProductStatusByCountry["EmeaPortfolio"];

			var productsForcedToBeAvailable = _helper.AllProducts.Where(product =>
			                                                            !projectCountryPortfolio.Any(p => p.ProductId == product.Id))
			                                         .Select(product => new ProductStatus(product.Id, "Available")).ToList();

			projectCountryPortfolio.AddRange(productsForcedToBeAvailable);
		}
	}
}
