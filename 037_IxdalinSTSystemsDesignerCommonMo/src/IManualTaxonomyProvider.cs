namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The taxonomies defined in code, keyed by product name.
    /// </summary>
    public interface IManualTaxonomyProvider
    {
        Dictionary<string, TaxonomyItem> ManualTaxonomies();
    }
}
