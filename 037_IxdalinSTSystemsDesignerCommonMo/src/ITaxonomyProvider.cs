namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// Gives products their taxonomy; replaces the taxonomy of products that have a manual one.
    /// </summary>
    public interface ITaxonomyProvider
    {
        /// <summary>
        /// Gets the taxonomy items, keyed by product name.
        /// </summary>
        IDictionary<string, TaxonomyItem> Items { get; }

        void TryOverrideTaxonomy(ProductInfo product);
    }
}
