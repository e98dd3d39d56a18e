/*
 * Exposes the stored PIM items, either all at once or as a list per Ctn, and saves the storage.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public interface IProductInfoStorageProvider
    {
        void SaveDataStorage();

        IEnumerable<PimItem> Items { get; }

        List<PimItem> this[string ctn] { get; }
    }
}
