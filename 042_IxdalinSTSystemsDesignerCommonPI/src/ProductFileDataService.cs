/*
 * Maps product names to the URL held in one file property and fetches that file's bytes through
 * the photos provider. Initialize must run first: it reads the property for each product, stores
 * the completed URL and asks the provider to make all known files current. The two getters then
 * look the name up. They return the stored URL with the bytes, from the provider's cache or by an
 * async fetch, or null for a name never mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class ProductFileDataService
    {
        private readonly string _propertyName;
        private readonly IProductPhotosProvider _photosProvider;
        private readonly IProductInfoProvider _productInfoProvider;

        /// <summary>
        /// Entries accumulate across Initialize calls; a later call overwrites a name only when the
        /// property is found again.
        /// </summary>
        private Dictionary<string, string> _nameToUrl = [];

        internal ProductFileDataService(
            IProductPhotosProvider photosProvider,
            IProductInfoProvider productInfoProvider,
            string fileUrlProperty
        )
        {
            _photosProvider = photosProvider;
            _productInfoProvider = productInfoProvider;
            _propertyName = fileUrlProperty;
        }

        internal Tuple<string, byte[]> GetCachedDataByName(
            string productName
        )
        {
            if (_nameToUrl.TryGetValue(productName, out var fileUrl))
            {
                return new Tuple<string, byte[]>(
                    fileUrl,
                    _photosProvider.GetCachedPhotoData(ResourceServiceProvider.GetCompleteUrl(fileUrl))
                );
            }

            return null;
        }

        internal async Task<Tuple<string, byte[]>> GetDataByNameAsync(
            string productName
        )
        {
            if (_nameToUrl.TryGetValue(productName, out var fileUrl))
            {
                var data = await _photosProvider.GetPhotoDataAsync(ResourceServiceProvider.GetCompleteUrl(fileUrl));

                return new Tuple<string, byte[]>(fileUrl, data);
            }

            return null;
        }

        internal void Initialize(
            string[] productNames,
            string aspect = null
        )
        {
            ArgumentChecker.ThrowIfNull(() => productNames);

            foreach (var productName in productNames)
            {
                // With an aspect, only items carrying that aspect are searched; without one, only
                // universal items are searched, and the first item whose Property matches wins.
                var sourceItem = (aspect == null
                        ? _productInfoProvider.GetProductProperties(productName)
                        : _productInfoProvider.GetProductPropertiesWithAspect(productName, aspect))
                    .FirstOrDefault(p => p.Property == _propertyName);

                if (sourceItem != null)
                {
                    _nameToUrl[productName] = ResourceServiceProvider.GetCompleteUrl(sourceItem.Value.ToString());
                }
            }

            // All URLs gathered so far are passed, including those from earlier Initialize calls.
            _photosProvider.EnsurePhotosRelevant(_nameToUrl.Values.ToArray());
        }
    }
}
