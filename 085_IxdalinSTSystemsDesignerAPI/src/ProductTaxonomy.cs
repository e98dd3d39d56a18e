namespace Ixdalin.ST.SystemsDesigner.API
{
    /// <summary>
    /// One taxonomy entry: the stable identifiers plus their display texts in the requested
    /// language.
    /// </summary>
    public class ProductTaxonomy
    {
        /// <summary>
        /// Taxonomy Aspect identifier
        /// </summary>
        public string AspectId { get; set; }

        /// <summary>
        /// Taxonomy Aspect value
        /// </summary>
        public string AspectDisplay { get; set; }

        /// <summary>
        /// Taxonomy Value identifier
        /// </summary>
        public string ValueId { get; set; }

        /// <summary>
        /// Taxonomy Value value
        /// </summary>
        public string ValueDisplay { get; set; }
    }
}
