/*
 * Pairs an aspect's id and display text with one value's id and display text.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public class PimTaxonomyAspect
    {
        public string AspectId { get; set; }
        public string AspectDisplay { get; set; }
        public string ValueId { get; set; }
        public string ValueDisplay { get; set; }
    }
}
