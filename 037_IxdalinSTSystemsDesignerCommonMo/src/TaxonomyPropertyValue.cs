namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The products chosen through a node's taxonomy selection, with how many of each.
    /// </summary>
    public class TaxonomyPropertyValue
    {
        public List<TaxonomyPropertyValueItem> Items { get; set; } = new List<TaxonomyPropertyValueItem>();
    }

    /// <summary>
    /// One product of a taxonomy selection.
    /// </summary>
    public class TaxonomyPropertyValueItem
    {
        public int ProductId { get; set; }

        public int Count { get; set; }
    }
}
