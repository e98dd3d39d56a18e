/*
 * Holds the result of comparing two PIM item sets: added, deleted, modified and ignored entries.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public class PimDelta
    {
        public IEnumerable<PimItem> Added { get; set; }

        public IEnumerable<PimItem> Deleted { get; set; }

        public IEnumerable<PimItemDif> Modified { get; set; }

        public IEnumerable<PimItemDif> Ignored { get; set; }
    }
}
