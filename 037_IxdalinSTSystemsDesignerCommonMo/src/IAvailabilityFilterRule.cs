using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Decides whether a product may be assigned to a node, and tells listeners when that answer
    /// may have changed.
    /// </summary>
    public interface IAvailabilityFilterRule : IRuntimeChangeUndoObserver
    {
        /// <summary>
        /// Returns false when the product must not be offered for this node.
        /// </summary>
        bool IsAvailable(Node node, ProductInfo product);

        /// <summary>
        /// Gets the error message for not available product based on given rule.
        /// </summary>
        /// <param name="product">The not available product.</param>
        /// <param name="node">The node to which the product should be assigned.</param>
        /// <returns>Error message for not available product.</returns>
        string GetErrorMessage(ProductInfo product, Node node = null);

        /// <summary>
        /// Raised when the set of unavailable products changes, so cached filter results must be
        /// refreshed.
        /// </summary>
        event EventHandler<UnavailableProductsChangedEventArgs> FilterChanged;
    }
}
