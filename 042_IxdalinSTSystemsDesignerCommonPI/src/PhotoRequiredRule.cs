/*
 * Reports each CTN in the stored product items that has no item with property PhotoUrl. A CTN with
 * no items at all forms no group and is never reported here.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    public class PhotoRequiredRule : IPimCheckerRule
    {
        private IEnumerable<PimItem> _items;

        public PhotoRequiredRule(IProductInfoXmlStorageProvider storage)
        {
            ArgumentChecker.ThrowIfNull(() => storage);
            _items = storage.Items;
        }

        public IEnumerable<string> Check()
        {
            return _items.GroupBy(i => i.Ctn)
                         .Where(i => !i.Any(y => y.Property == "PhotoUrl"))
                         .Select(p => $"No photo for: {p.Key}");
        }
    }
}
