/*
 * A catalog product record: Id, Ctn, SapNumber, Taxonomy entries and a CAD resource Uri. Nothing
 * is initialised, so Taxonomies and CadResourceUrl start null.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Represents a Product from SystemsDesigner catalog
    /// </summary>
    public class SsdProduct
    {
        public int Id { get; set; }

        public string Ctn { get; set; }

        public string SapNumber { get; set; }

        public IEnumerable<Taxonomy> Taxonomies { get; set; }

        public Uri CadResourceUrl { get; set; }
    }
}
