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

        /// <summary>
        /// Copies the item and its aspects (the display texts are shared).
        /// </summary>
        public TaxonomyItem Copy()
        {
            var copy = new TaxonomyItem { Priority = Priority };
            Aspects.ForEach(a => copy.Aspects.Add(new TaxonomyAspect
            {
                AspectId = a.AspectId,
                ValueId = a.ValueId,
                AspectDisplays = a.AspectDisplays,
                ValueDisplays = a.ValueDisplays
            }));
            return copy;
        }
    }
}
