/*
 * Adjusts product quantities in a distribution configuration one step at a time, so that the next
 * distribution run can clear the reported errors. TryHandleErrors scans the products from last to
 * first. It matches each product to the current actionable errors through the nodes added to it,
 * then calls TryReduceQuantity or TryIncreaseQuantity and stops at the first change. Both methods
 * keep search state on the product (Delta and the two bounds), so repeated calls narrow toward a
 * workable quantity and pull the parent along.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using ErrorEntry = Ixdalin.ST.SystemsDesigner.Common.Model.ErrorEntry;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.Distribution
{
    internal class DistributionErrorHandler : IDistributionErrorHandler
    {
        #region Fields

        /// <summary>
        /// Errors are read from this provider anew on each TryHandleErrors call.
        /// </summary>
        private readonly IErrorProvider _errorProvider;
        private readonly ILocalizationService _localizationService;
        private readonly ILogger _logger;

        #endregion

        #region Constructors and destructors

        public DistributionErrorHandler(IErrorProvider errorProvider,
            ILocalizationService localizationService,
            ILogger logger)
        {
            _errorProvider = errorProvider;
            _localizationService = localizationService;
            _logger = logger;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only when a product or its parent was changed, because every successful
        /// attempt breaks out of the loop; false means no adjustment was found.
        /// </summary>
        public bool TryHandleErrors(DistributionConfiguration systemConfiguration)
        {
            var products = systemConfiguration.Products.ToList();
            var errors = GetErrors();
            // Parents whose child could not be reduced further; because the scan runs backward, a
            // parent is handled only if it comes earlier in the list than its child.
            var processed = new HashSet<DistributionProduct>();
            bool result = false;

            for (var k = products.Count - 1; k >= 0; k--)
            {
                DistributionProduct product = products[k];

                // increase quantity if a dependent product could not be reduced
                if (processed.Contains(product))
                {
                    processed.Remove(product);

                    result = TryIncreaseQuantity(product);
                    if (result)
                    {
                        break;
                    }
                }

                // find errors associated to product
                var foundErrors = errors
                    .Where(e => product.GetNodes()
                        .Any(n => ReferenceEquals(n, e.Node)))
                    .ToList();

                // A product with no errors is tried lower, back toward the quantity the user asked
                // for.
                if (foundErrors.Count == 0)
                {
                    result = TryReduceQuantity(product);
                    if (!result)
                    {
                        continue;
                    }

                    break;
                }

                if (foundErrors.All(e => e.Action == DistributionActionTypes.DecreaseProductCount))
                {
                    result = TryReduceQuantity(product);
                    if (result)
                    {
                        break;
                    }

                    // This product cannot be reduced any more, so its parent is marked to be
                    // increased when the scan reaches it.
                    processed.Add(product.Parent);
                }
                else if (foundErrors.Any(e => e.Action == DistributionActionTypes.IncreaseProductCount))
                {
                    result = TryIncreaseQuantity(product);
                    if (result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        private bool TryReduceQuantity(DistributionProduct product)
        {
            // Reached only for products with no errors or only decrease errors, so the current
            // quantity becomes the lower workable bound; TryIncreaseQuantity narrows instead of
            // grows once this is positive.
            product.MinimumPossibleQuantity = product.ExpectedQuantity;

            // Stops at the user's quantity or when the bounds are adjacent, for example 12
            // impossible and 13 possible.
            if (product.UserExpectedQuantity == product.ExpectedQuantity
                || product.MaximumImpossibleQuantity + 1 == product.MinimumPossibleQuantity)
            {
                return false;
            }

            // Binary-search step: expected 16 with Delta 8 becomes Delta 4 and quantity 12,
            // provided 12 stays above UserExpectedQuantity.
            product.Delta /= 2;
            int expectedQuantity = product.ExpectedQuantity - product.Delta;
            if (product.Delta > 0 && expectedQuantity > product.UserExpectedQuantity)
            {
                product.ExpectedQuantity = expectedQuantity;
                _logger.Info($"Decrease quantity of product {product.MainProduct} to {product.ExpectedQuantity} (Delta {product.Delta})");

                if (product.MultiplicityOnParent > 0)
                {
                    // Compared against the parent's user quantity; a null Parent makes the lifted
                    // comparison false, so Parent is never dereferenced.
                    int? parentQuantity = product.Parent?.UserExpectedQuantity;
                    // Rounded up, e.g. 7 children with multiplicity 3 need 3 parents.
                    int quantity = (product.ExpectedQuantity + product.MultiplicityOnParent - 1) / product.MultiplicityOnParent;
                    if (parentQuantity < quantity)
                    {
                        product.Parent.ExpectedQuantity = quantity;
                        _logger.Info($"Decrease quantity of product {product.Parent.MainProduct} to {product.Parent.ExpectedQuantity}");
                    }
                }

                return true;
            }

            return false;
        }
        
        private bool TryIncreaseQuantity(DistributionProduct product)
        {
            // The current quantity needs increasing, so it becomes the failing upper bound that
            // TryReduceQuantity checks.
            product.MaximumImpossibleQuantity = product.ExpectedQuantity;

            int maximum = GetMaximumQuantity(product);
            // A maximum of zero or less enforces no limit.
            if (maximum > 0 && product.ExpectedQuantity > maximum)
            {
                _logger.Info($"Product {product.MainProduct} exceeded maximum quantity {maximum}");
                string message = string.Format(Resources.DistributionPanelLimitReachedMessage,
                    _localizationService.GetValue("FileImportFailed"));
                throw new InputDistributionException(message);
            }

            // Until a workable quantity is known, the step doubles, so 10 goes to 11, 13 and then
            // 17. Afterwards the step halves to close the gap, and the method gives up once the
            // step reaches zero at the workable bound.
            var backtracked = product.MinimumPossibleQuantity > 0;

            if (!backtracked)
            {
                if (product.Delta == 0)
                {
                    product.Delta = 1;
                }
                else
                {
                    product.Delta *= 2;
                }
            }
            else
            {
                product.Delta /= 2;
                if (product.Delta == 0)
                {
                    if (product.ExpectedQuantity == product.MinimumPossibleQuantity)
                    {
                        return false;
                    }

                    product.Delta = 1;
                }
            }

            product.ExpectedQuantity += product.Delta;
            _logger.Info($"Increase quantity of product {product.MainProduct} to {product.ExpectedQuantity} (Delta {product.Delta})");

            if (product.MultiplicityOnParent > 0)
            {
                // Compared against the parent's current quantity, so the parent is only raised,
                // never lowered: for example, (10 + 4 - 1) / 4 = 3 parents.
                int? parentQuantity = product.Parent?.ExpectedQuantity;
                int quantity = (product.ExpectedQuantity + product.MultiplicityOnParent - 1) / product.MultiplicityOnParent;
                if (parentQuantity < quantity)
                {
                    product.Parent.ExpectedQuantity = quantity;
                    _logger.Info($"Increase quantity of product {product.Parent.MainProduct} to {product.Parent.ExpectedQuantity}");
                }
            }

            return true;
        }

        private List<ErrorEntry> GetErrors()
        {
            // Keeps only entries whose SourceId is an ErrorEntry with a distribution action other
            // than None, and returns those entries.
            return _errorProvider.ErrorsCollection
                .Where(c => c.SourceId is ErrorEntry e && e.Action != DistributionActionTypes.None)
                .Select(e => (ErrorEntry) e.SourceId)
                .ToList();
        }

        /// <summary>
        ///     Returns the product quantity restriction given by the multiplicities in the parent hierarchy.
        ///     Zero if a product in the hierarchy sets no multiplicity, negative if the quantity overflowed.
        /// </summary>
        private int GetMaximumQuantity(DistributionProduct product)
        {
            // Starts at 1 so the product's own multiplicity counts; multiplicities 3 and 4 on a
            // two-level chain give 12.
            var result = 1;
            var ancestor = product;

            do
            {
                result *= ancestor.MultiplicityOnParent;
                if (result < 0)
                {
                    break; // integer overflow
                }

                ancestor = ancestor.Parent;
            }
            while (ancestor != null);

            return result;
        }

        #endregion
    }
}
