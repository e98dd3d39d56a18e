namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;
    using System.Collections.Generic;

    /// <summary>
    /// Container class trat holds all metadata of an product.
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInfo"/> class.
        /// </summary>
        /// <param name="model">Product to be used within the tree.</param>
        /// <param name="attributes">Attributes associated with the <paramref name="model"/>.</param>
        /// <param name="taxonomy">Taxonomy linked to the <paramref name="model"/> product.</param>
        public ProductInfo(Product model, AttributeInfo attributes, TaxonomyItem taxonomy)
        {
            // Model is the only argument checked; Id is read from it two lines below, so it has to
            // be non-null before that read.
            ArgumentChecker.ThrowIfNullFast(model);

            // Attributes and Taxonomy may be null here, and Ctn, Interfaces, DownInterfaces and
            // UpInterfaces stay unset until a caller assigns them, so code that reads them right
            // after construction can meet null.
            Attributes = attributes;
            Model = model;
            Taxonomy = taxonomy;
            // Id is copied from the model once, so a later change to model.Id is not reflected in
            // this value.
            Id = model.Id;
        }

        /// <summary>
        /// Gets identifier of the product that is unique over the tree of products.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Gets or sets the commercial type number of the product.
        /// </summary>
        public string? Ctn { get; set; }

        /// <summary>
        /// Gets or sets the derived taxonomy item associated with the product.
        /// </summary>
        public TaxonomyItem? Taxonomy { get; set; }

        /// <summary>
        /// Gets the attributes container for easy access to the attribute values
        /// </summary>
        public AttributeInfo Attributes { get; private set; }

        /// <summary>
        /// Gets the corresponding product model element
        /// </summary>
        public Product Model { get; private set; }

        /// <summary>
        /// Gets the interface id to accessor mapping.
        /// </summary>
        public IReadOnlyDictionary<int, InterfaceInfo> Interfaces { get; set; }

        /// <summary>
        /// Gets or sets the enumerable over all down interfaces.
        /// </summary>
        public IEnumerable<InterfaceInfo> DownInterfaces { get; set; }

        /// <summary>
        /// Gets or sets the enumerable over all up interfaces.
        /// </summary>
        public IEnumerable<InterfaceInfo> UpInterfaces { get; set; }

        /// <inheritdoc/>
        public override string ToString()
        {
            return Model.Name;
        }
    }
}
