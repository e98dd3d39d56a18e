/*
 * Pairs the new and old versions of one PimItem.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public class PimItemDif
    {
        public PimItem NewItem { get; set; }

        public PimItem OldItem { get; set; }
    }
}
