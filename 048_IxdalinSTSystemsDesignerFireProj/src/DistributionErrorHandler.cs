/*
 * Resolves distribution errors by changing the ExpectedQuantity of distribution-created products
 * one step at a time. TryHandleErrors walks a system's descendants with the deepest level first
 * and matches the registered ErrorEntry items to each product's nodes. Current errors mark parents
 * for an increase, connection-limit errors raise the product's own quantity, and products without
 * one are reduced. Delta doubles until a working quantity is known, then halves, so
 * MinimumPossibleQuantity and MaximumImpossibleQuantity close in like a binary search. A call
 * changes ExpectedQuantity on at most one product and its first parent, and returns whether it
 * did.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using ErrorEntry = Ixdalin.ST.SystemsDesigner.Common.Model.ErrorEntry;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class DistributionErrorHandler : IDistributionErrorHandler
    {
        /// <summary>
        /// Source ids of the custom errors that matter only during distribution; they are matched
        /// against both node error lists and registered entries.
        /// </summary>
        private readonly List<string> _customErrorHandlers;
        private readonly IErrorProvider _errorProvider;
        private readonly IErrorRegistry _errorRegistry;
        private readonly ILocalizationService _localizationService;
        private readonly ILogger _logger;
        private readonly PowerSchemeDataService _powerSchemeDataService;

        public DistributionErrorHandler(IErrorProvider errorProvider, IErrorRegistry errorRegistry, ILocalizationService localizationService, ILogger logger, PowerSchemeDataService powerSchemeDataService)
        {
            this._errorProvider = errorProvider;
            this._errorRegistry = errorRegistry;
            this._localizationService = localizationService;
            this._logger = logger;
            this._powerSchemeDataService = powerSchemeDataService;
            this._customErrorHandlers = new List<string> { "CustomCableLengthHandler", "CustomLsnPowerHandler" };
        }

        public bool TryHandleErrors(DistributionProduct system)
        {
            // GetDescendants yields level by level, so reversing puts deeper levels first and lets
            // a child's current errors add its parent to increaseParents before that parent is
            // visited.
            var products = system.GetDescendants().ToList();
            products.Reverse();
            var errors = this.GetErrors();
            var increaseParents = new HashSet<DistributionProduct>();
            var increasedQuantity = false;
            foreach (var product in products)
            {
                // With children, the product counts as having spare capacity when it covers their
                // total, e.g. expected 5 against children 3 and 2 is true; a leaf counts as having
                // spare capacity only when it is above the user's quantity.
                var hasMoreProductsThenChildren = product.Children.Any()
                    ? product.ExpectedQuantity >= product.Children.Sum(p => p.ExpectedQuantity)
                    : product.ExpectedQuantity > product.UserExpectedQuantity;
                // A parent marked by its children is tried before the product's own errors are
                // looked at.
                increasedQuantity = this.WasQuantityForParentIncreased(increaseParents, product, hasMoreProductsThenChildren);
                if (increasedQuantity)
                {
                    // Only one adjustment is made per call, so the loop stops at the first change.
                    break;
                }

                increasedQuantity = this.WasQuantityForProductIncreased(increaseParents, product, hasMoreProductsThenChildren, errors, products);
                if (increasedQuantity)
                {
                    break;
                }
            }

            return increasedQuantity;
        }

        public void UnregisterCustomErrorsOnlyUsedForDistribution()
        {
            // The matching entries are copied into a list first, so the loop does not enumerate
            // the live collection while entries are unregistered.
            foreach (var error in this._errorProvider.ErrorsCollection
                         .Where(c => this._customErrorHandlers.Contains((c.SourceId as ErrorEntry)?.SourceId.ToString() ?? string.Empty)).ToList())
            {
                var errorSourceId = (ErrorEntry)error.SourceId;
                // The node-side entry is found by ordinal comparison of its SourceId with the
                // registered entry's SourceId.
                var nodeError = errorSourceId.Node.Errors.ErrorsList.FirstOrDefault(e => e.SourceId.Equals(errorSourceId.SourceId, StringComparison.Ordinal));
                if (nodeError != null)
                {
                    errorSourceId.Node.Errors.ErrorsList.Remove(nodeError);
                }

                this._errorRegistry.Unregister(error.SourceId);
            }
        }

        private bool WasQuantityForParentIncreased(HashSet<DistributionProduct> increaseParents, DistributionProduct product, bool hasMoreProductsThenChildren)
        {
            // The product is grown only if it was generated by distribution and does not already
            // cover its children's quantities; because of that last check, TryIncreaseQuantity
            // always gets false as the flag from here.
            if (increaseParents.Contains(product) && !product.ExistsBeforeDistribution && !hasMoreProductsThenChildren)
            {
                // The mark is dropped even when the increase fails, so each marked parent is tried
                // at most once per pass.
                increaseParents.Remove(product);
                if (this.TryIncreaseQuantity(product, hasMoreProductsThenChildren))
                {
                    return true;
                }
            }

            return false;
        }

        private bool WasQuantityForProductIncreased(HashSet<DistributionProduct> increaseParents, DistributionProduct product, bool hasMoreProductsThenChildren, List<ErrorEntry> errors, List<DistributionProduct> systemProducts)
        {
            // Errors belong to the product when their Node is one of its nodes, compared by
            // reference.
            var productErrors = errors.Where(e => product.GetNodes().Any(n => n == e.Node)).ToList();
            // Parents are marked even for products that existed before distribution, so their
            // current errors can still resize generated parents.
            increaseParents.UnionWith(this.SearchErrorsInParents(product, systemProducts, productErrors));
            if (!product.ExistsBeforeDistribution)
            {
                return this.ProcessProduct(product, productErrors, hasMoreProductsThenChildren);
            }

            // Products that existed before distribution are never resized; only their
            // distribution-only custom errors are removed from the node error lists.
            this.RemoveCustomErrorsOnlyUsedForDistribution(productErrors);

            return false;
        }

        private void RemoveCustomErrorsOnlyUsedForDistribution(List<ErrorEntry> productErrors)
        {
            productErrors.ForEach(p =>
            {
                p.Node.Errors.ErrorsList.RemoveAll(n => this._customErrorHandlers.Contains(n.SourceId));
            });
        }

        private List<ErrorEntry> GetErrors()
        {
            // Only entries whose SourceId is an ErrorEntry with a known action are used; all
            // others are ignored.
            return this._errorProvider.ErrorsCollection
                .Where(c => c.SourceId is ErrorEntry { Action: not DistributionActionTypes.Unknown })
                .Select(e => (ErrorEntry)e.SourceId).ToList();
        }

        private HashSet<DistributionProduct> SearchErrorsInParents(DistributionProduct product, List<DistributionProduct> systemProducts, List<ErrorEntry> errors)
        {
            var increaseParents = new HashSet<DistributionProduct>();
            // An alarm current error marks only the first parent.
            if (errors.Any(e => e.Action == DistributionActionTypes.AlarmCurrent))
            {
                increaseParents.Add(product.Parents.First());
            }

            if (errors.Any(e => e.Action == DistributionActionTypes.AuxCurrent))
            {
                // An aux current error marks the products owning the nodes connected on the aux
                // output interface.
                increaseParents.UnionWith(GetAuxParents(product, systemProducts, errors));
            }

            return increaseParents;
        }

        private bool ProcessProduct(DistributionProduct product, List<ErrorEntry> errors, bool hasMoreProductsThenChildren)
        {
            // A connection limit means the current quantity is too small, unless the product
            // already covers its children, in which case nothing is changed.
            if (errors.Any(e => e.Action == DistributionActionTypes.ConnectionLimit))
            {
                if (hasMoreProductsThenChildren)
                {
                    return false;
                }

                return this.TryIncreaseQuantity(product, hasMoreProductsThenChildren);
            }

            // Without a connection-limit error the current quantity works, so the search tries a
            // smaller one.
            return TryReduceQuantity(product);
        }

        private HashSet<DistributionProduct> GetAuxParents(DistributionProduct product, List<DistributionProduct> products, List<ErrorEntry> errors)
        {
            var parentProducts = new HashSet<DistributionProduct>();
            // Only nodes that carry one of the given errors are followed.
            foreach (var node in product.GetNodes().Where(n => errors.Any(e => e.Node == n)))
            {
                var interfaceId = this._powerSchemeDataService.GetProductInfo(node.ProductInfo).AuxOutputInterfaceID;
                foreach (var parent in node.Connections[interfaceId].Nodes)
                {
                    // Each connected node is mapped back to the system product whose nodes contain
                    // it.
                    var parentProduct = products.First(p => p.GetNodes().Contains(parent));
                    parentProducts.Add(parentProduct);
                }
            }

            return parentProducts;
        }

        private bool TryIncreaseQuantity(DistributionProduct product, bool hasMoreProductsThenChildren)
        {
            // The current quantity failed, so it becomes the known failing upper bound.
            product.MaximumImpossibleQuantity = product.ExpectedQuantity;
            var maximumQuantity = this.GetMaximumQuantity(product);
            // A limit of zero, from a zero multiplicity or an overflowed product, disables this
            // check.
            if (maximumQuantity > 0 && product.ExpectedQuantity > maximumQuantity)
            {
                this._logger.Info($"Product {product.MainProduct} exceeded maximum quantity {maximumQuantity}");
                throw new Foundation.InputDistributionException(string.Format(Resources.DistributionPanelLimitReachedMessage, this._localizationService.GetValue("FileImportFailed")));
            }

            // Once a working quantity is known, Delta is halved to bisect between the bounds, e.g.
            // 8 becomes 4; when it reaches zero, a last step of 1 is taken unless the product
            // already sits at that working quantity.
            if (product.MinimumPossibleQuantity > 0)
            {
                product.Delta = product.Delta / 2;
                if (product.Delta == 0)
                {
                    if (product.ExpectedQuantity == product.MinimumPossibleQuantity)
                    {
                        return false;
                    }

                    product.Delta = 1;
                }
            }
            else
            {
                // While no working quantity is known, Delta grows 1, 2, 4, 8, so a quantity of 5
                // moves to 6, 8, 12, 20.
                if (product.Delta == 0)
                {
                    product.Delta = 1;
                }
                else
                {
                    product.Delta *= 2;
                }
            }

            product.ExpectedQuantity += product.Delta;
            this._logger.Info($"Increase quantity of product {product.MainProduct} to {product.ExpectedQuantity} (Delta {product.Delta})");

            // A generated first parent is raised to the ceiling of quantity over multiplicity when
            // it holds fewer, e.g. 7 products at multiplicity 4 need (7 + 3) / 4 = 2 parents.
            if (product.Parents.Any()
                && !product.Parents.FirstOrDefault().ExistsBeforeDistribution
                && !hasMoreProductsThenChildren
                && product.MultiplicityOnParent > 0
                && product.Parents.FirstOrDefault().ExpectedQuantity < (product.ExpectedQuantity + product.MultiplicityOnParent - 1) / product.MultiplicityOnParent)
            {
                product.Parents.First().ExpectedQuantity = (product.ExpectedQuantity + product.MultiplicityOnParent - 1) / product.MultiplicityOnParent;
                this._logger.Info($"Increase quantity of product {product.Parents.First().MainProduct} to {product.Parents.First().ExpectedQuantity}");
            }

            return true;
        }

        private bool TryReduceQuantity(DistributionProduct product)
        {
            // The current quantity raised no connection-limit error, so it becomes the known
            // working lower bound.
            product.MinimumPossibleQuantity = product.ExpectedQuantity;
            // The search ends at the user's own quantity or when the working and failing bounds
            // are adjacent, e.g. 11 and 12.
            if (product.UserExpectedQuantity == product.ExpectedQuantity || product.MaximumImpossibleQuantity + 1 == product.MinimumPossibleQuantity)
            {
                return false;
            }

            // Each reduction halves Delta first, e.g. quantity 20 with Delta 8 drops to 16 with
            // Delta 4; a result at or below the user's quantity is not applied.
            product.Delta /= 2;
            var newQuantity = product.ExpectedQuantity - product.Delta;
            if (product.Delta > 0 && newQuantity > product.UserExpectedQuantity)
            {
                product.ExpectedQuantity = newQuantity;
                this._logger.Info($"Decrease quantity of product {product.MainProduct} to {product.ExpectedQuantity} (Delta {product.Delta})");
                // The first parent is set to the ceiling of quantity over multiplicity when its
                // user quantity is below that; with no parent the lifted comparison is false and
                // this is skipped.
                if (product.MultiplicityOnParent > 0
                    && product.Parents.FirstOrDefault()?.UserExpectedQuantity < (product.ExpectedQuantity + product.MultiplicityOnParent - 1) / product.MultiplicityOnParent)
                {
                    product.Parents.First().ExpectedQuantity = (product.ExpectedQuantity + product.MultiplicityOnParent - 1) / product.MultiplicityOnParent;
                    this._logger.Info($"Decrease quantity of product {product.Parents.First().MainProduct} to {product.Parents.First().ExpectedQuantity}");
                }

                return true;
            }

            return false;
        }

        private int GetMaximumQuantity(DistributionProduct product)
        {
            // Multiplies MultiplicityOnParent up the first-parent chain including the root, e.g. 4
            // under 2 under 1 gives 8; a negative product from overflow stops the walk and is
            // returned.
            var quantity = 1;
            do
            {
                quantity *= product.MultiplicityOnParent;
                if (quantity < 0)
                {
                    break;
                }

                product = product.Parents.FirstOrDefault();
            }
            while (product != null);

            return quantity;
        }
    }
}
