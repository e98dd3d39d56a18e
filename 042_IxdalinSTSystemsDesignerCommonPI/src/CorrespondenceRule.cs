/*
 * Reports every master port product that has no product info at all. The constructor collects the
 * distinct CTNs of all MasterPortProduct products and groups the storage items by CTN. Check
 * yields one message per CTN that has no group.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    public class CorrespondenceRule : IPimCheckerRule
    {
        private IEnumerable<IGrouping<string, PimItem>> _items;
        private IEnumerable<string> _ctns;

        public CorrespondenceRule(IProductInfoXmlStorageProvider _storage, IModelHelper modelProvider)
        {
            ArgumentChecker.ThrowIfNull(() => _storage);
            ArgumentChecker.ThrowIfNull(() => modelProvider);
            _items = _storage.Items.GroupBy(i => i.Ctn);
            // ToList fixes the product CTN list at construction, while the grouping of storage
            // items is evaluated lazily each time Check's result is enumerated.
            _ctns = modelProvider.AllProducts.Where(r => r.Model.Type == ProductTypes.MasterPortProduct)
                .Select(p => p.Ctn)
                .Distinct()
                .ToList();
        }

        public IEnumerable<string> Check()
        {
            return _ctns.Where(c => !_items.Any(i => i.Key == c))
                .Select(c => $"No product info for: {c}");
        }
    }
}
