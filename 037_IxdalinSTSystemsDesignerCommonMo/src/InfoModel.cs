/*
 * Pairs products with integer values keyed by name, both stored as given. The products sequence is
 * not enumerated here, so a lazy query runs only when it is read.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class InfoModel
    {
        public InfoModel(IEnumerable<ProductInfo> products, IDictionary<string, int> attributes)
        {
            Products = products;
            Attributes = attributes;
        }

        public IEnumerable<ProductInfo> Products { get; private set; }

        public IDictionary<string, int> Attributes { get; private set; }
    }
}
