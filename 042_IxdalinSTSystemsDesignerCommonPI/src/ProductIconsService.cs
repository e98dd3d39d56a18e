/*
 * Serves product icons as UTF-8 text from two sources. Initialize, effective only on its first
 * call, maps each product's Business Unit "Icon" URL through a ProductFileDataService and fills a
 * cache with any inline "IconData" values. The cached getter prefers that cache and otherwise
 * decodes the provider's cached file bytes, while the async getter always fetches the file. Both
 * return null when nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class ProductIconsService : IProductIconsService
    {
        private const string IconPropertyAspect = "Business Unit";

        private const string IconUrlPropertyName = "Icon";
        private const string IconDataPropertyName = "IconData";

        private readonly ProductFileDataService _dataService;
        private readonly IProductInfoProvider _productInfoProvider;
        /// <summary>
        /// Keyed by the item's Ctn, which GetCachedIconDataByName looks up with the product name it
        /// is given.
        /// </summary>
        private readonly Dictionary<string, string> _cache = new Dictionary<string, string>();

        private bool _firstInitialization = true;

        public ProductIconsService(
            IProductPhotosProvider photosProvider,
            IProductInfoProvider productInfoProvider
        )
        {
            _productInfoProvider = productInfoProvider;
            _dataService = new ProductFileDataService(photosProvider, productInfoProvider, IconUrlPropertyName);
        }

        public string GetCachedIconDataByName(
            string productName
        )
        {
            if (_cache.TryGetValue(productName, out var data))
            {
                return data;
            }

            return GetContent(_dataService.GetCachedDataByName(productName));
        }

        public async Task<string> GetIconDataByNameAsync(
            string productName
        )
        {
            var data = await _dataService.GetDataByNameAsync(productName);

            return GetContent(data);
        }

        public void Initialize(
            string[] productNames
        )
        {
            // Later calls are ignored even with different product names, so products missing from
            // the first list never get URLs or cached data.
            if (!_firstInitialization)
            {
                return;
            }

            _firstInitialization = false;
            _dataService.Initialize(productNames, IconPropertyAspect);
            InitIconsDataCache(productNames);
        }

        private void InitIconsDataCache(
            string[] productNames
        )
        {
            foreach (var productName in productNames)
            {
                var sourceItem = _productInfoProvider.GetProductPropertiesWithAspect(productName, IconPropertyAspect)
                    .FirstOrDefault(p => p.Property == IconDataPropertyName);

                if (sourceItem != null)
                {
                    _cache[sourceItem.Ctn] = sourceItem.Value;
                }
            }
        }

        private string GetContent(
            Tuple<string, byte[]> data
        )
        {
            // An empty byte array gives null rather than an empty string.
            return data != null && data.Item2 != null && data.Item2.Length > 0
                ? Encoding.UTF8.GetString(data.Item2)
                : null;
        }
    }
}
