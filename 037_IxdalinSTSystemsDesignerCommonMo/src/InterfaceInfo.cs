namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using System.Collections.Generic;

    /// <summary>
    /// Container for the interface of a model element.
    /// </summary>
    public class InterfaceInfo
    {
        /// <summary>
        /// Initializes the interface metadata container.
        /// </summary>
        /// <param name="id">Id which is unique wihtin the corresponding projection tree</param>
        /// <param name="attributes">attributes for easy access to the attribute values</param>
        /// <param name="model">corresponding interface</param>
        /// <param name="isDownDirection">Value if down direction</param>
        /// <param name="multiplicity">Multiplicity The maximum number of connections that are allowed to be connected to this interface. Zero means unlimited.</param>
        /// <param name="products">Products restricted by this interface</param>
        public InterfaceInfo(int id, AttributeInfo attributes, Interface model, bool isDownDirection, int multiplicity, List<ProductInfo> products)
        {
            // The constructor stores every argument as given and checks none of them, so a null
            // here only surfaces when a member is later read.
            Id = id;
            Attributes = attributes;
            Model = model;
            IsDownDirection = isDownDirection;
            // Zero stands for unlimited connections, so a check that compares a connection count
            // against this value must treat zero separately.
            Multiplicity = multiplicity;
            // The caller's list is kept, not copied, so adding to it later also changes Products.
            Products = products;
            // IsTree is computed once from Model.Type at construction, so a later change to the
            // model's type flags is not reflected; a null model throws here.
            IsTree = Model.Type.HasFlag(InterfaceTypes.Tree);
        }

        /// <summary>
        /// Gets the id. The id is unique within the tree the interface is connected to.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Gets a value indicating whether the interface closes the sub-tree. So the interface points from a element to its parent. 
        /// </summary>
        public bool IsTree { get; }

        /// <summary>
        /// Gets the attributes container for easy access to the attribute values
        /// </summary>
        public AttributeInfo Attributes { get; }

        /// <summary>
        /// Gets the corresponding interface.
        /// </summary>
        public Interface Model { get; }

        /// <summary>
        /// Gets a value indicating whether the interface points down.
        /// </summary>
        public bool IsDownDirection { get; }

        /// <summary>
        /// Gets the multiplicity. The range that this participant has to adhere.
        /// </summary>
        public int Multiplicity { get; }

        /// <summary>
        /// Gets the product that are restricted by this interface.
        /// </summary>
        public IList<ProductInfo> Products { get; }

        /// <summary>
        /// Gets or sets the projection behavior
        /// </summary>
        public IRuntimeInterfaceBehavior? Behavior { get; set; }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Throws when Model was passed as null, since nothing in the constructor rejects it.
            return Model.Name;
        }
    }
}
