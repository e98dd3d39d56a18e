namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// One aspect of a product's taxonomy (e.g. Category) with its value, and their display texts per language.
    /// </summary>
    public class TaxonomyAspect
    {
        public string AspectId { get; set; }

        public string ValueId { get; set; }

        public Dictionary<string, string> AspectDisplays { get; set; } = new Dictionary<string, string>();

        public Dictionary<string, string> ValueDisplays { get; set; } = new Dictionary<string, string>();

        public override string ToString()
        {
            return AspectId + "=" + ValueId;
        }
    }
}
