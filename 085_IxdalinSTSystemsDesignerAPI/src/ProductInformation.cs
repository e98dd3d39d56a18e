using Ixdalin.ST.SystemsDesigner.Common.Model;
using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.API
{
    /// <summary>
    /// Plain data holder returned by ProductService; every field but Id may be null when the
    /// catalogue lacks that data.
    /// </summary>
    public class ProductInformation
    {
        /// <summary>
        /// Catalog Number
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Complete catalog number
        /// </summary>
        public string Ctn { get; set; }
        /// <summary>
        /// Sap Number
        /// </summary>
        public string SapNumber { get; set; }

        /// <summary>
        /// Taxonomy applied to the product containing Aspect, Value and display values.
        /// </summary>
        public IEnumerable<ProductTaxonomy> Taxonomy { get; set; }

        /// <summary>
        /// Url with cad file specific to the Ctn.
        /// </summary>
        public Uri CadResourceUrl { get; set; }
    }

    
}
