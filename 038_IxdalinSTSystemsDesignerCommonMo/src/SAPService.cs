/*
 * Chooses the SAP data provider for a product: the first injected provider whose type name starts
 * with the product's SAPDataProviderName attribute, or with "SAPDataProvider" when the attribute
 * is absent. The choice is cached by product id.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class SAPService : ISAPService
    {
        private const string SAPDataProviderNameAttributeNamed = "SAPDataProviderName";
        private const string DefaultSAPDataProvider = "SAPDataProvider";

        private readonly IEnumerable<ISAPDataProvider> _sapDataProviders;
        private readonly int _sapDataProvidersAttributeId;

        private readonly Dictionary<int, ISAPDataProvider> _cache = new Dictionary<int, ISAPDataProvider>();

        public SAPService(IEnumerable<ISAPDataProvider> sapDataProviders, IModelHelper modelHelper)
        {
            _sapDataProviders = sapDataProviders;
            _sapDataProvidersAttributeId = modelHelper.GetAttributeId(SAPDataProviderNameAttributeNamed);
        }

        public ISAPDataProvider GetSAPDataProvider(ProductInfo productInfo)
        {
            ArgumentChecker.ThrowIfNullFast(productInfo);

            // Later calls for the same product id skip the attribute lookup entirely.
            if (_cache.ContainsKey(productInfo.Id))
            {
                return _cache[productInfo.Id];
            }

            string sapDataProviderName;
            if (!productInfo.Attributes.TryGet(_sapDataProvidersAttributeId, out sapDataProviderName))
            {
                sapDataProviderName = DefaultSAPDataProvider;
            }

            // This is a prefix match, so "SAPDataProvider" also matches any type whose name
            // extends it, and enumeration order decides. No match makes First throw.
            var sapDataProvider = _sapDataProviders.First(s => s.GetType().Name.StartsWith(sapDataProviderName));
            _cache.Add(productInfo.Id, sapDataProvider);

            return sapDataProvider;
        }
    }
}
