/*
 * Saves a PIM item model, also as CSV. It compares the stored Items with an older model to produce
 * a PimDelta, which can be exported as CSV.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public interface IProductInfoXmlStorageProvider
    {
        void SaveModel(IEnumerable<PimItem> model);

        void SaveAsCsv(IEnumerable<PimItem> model);

        PimDelta GetDifferences(IEnumerable<PimItem> oldModel);

        void SaveDifferenceAsCsv(PimDelta delta);

        IEnumerable<PimItem> Items { get; }
    }
}
