namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The taxonomy of a product: its aspects in order, and its sorting priority.
    /// </summary>
    public class TaxonomyItem
    {
        public List<TaxonomyAspect> Aspects { get; set; } = new List<TaxonomyAspect>();

        public int Priority { get; set; }
    }
}
