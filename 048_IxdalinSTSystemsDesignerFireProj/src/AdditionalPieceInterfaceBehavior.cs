/*
 * Creates extra pieces to satisfy a node's backlog on an interface. It reads the parent's
 * "TaxonomySelection" property and takes each selected item whose product is among the interface's
 * products and whose count is above zero. For each such item it creates a new piece of that
 * product under the parent and connects the node to it.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    [RuntimeInterface]
    [InterfaceBehaviorExport("AdditionalPieceInterfaceBehavior")]
    internal class AdditionalPieceInterfaceBehavior : IRuntimeInterfaceBehavior
    {
        private readonly IModelHelper _modelHelper;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IPropertyService _propertyService;

        public AdditionalPieceInterfaceBehavior(IModelHelper modelHelper, IRuntimeHelper runtimeHelper, IPropertyService propertyService)
        {
            _modelHelper = modelHelper;
            _runtimeHelper = runtimeHelper;
            _propertyService = propertyService;
        }

        /// <summary>
        /// The method returns true in every case, including when there is no parent or no item
        /// matches, so the backlog counts as satisfied even when no piece was made.
        /// </summary>
        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            var parent = _modelHelper.GetParentOrTemp(node);
            if (parent != null)
            {
                parent.PropertyBag
                    .GetProperty<TaxonomyPropertyValue>("TaxonomySelection")
                    .Items.Where(i => interfaceInfo.Products.Any(p => p.Id == i.ProductId)).ToList()
                    .Where(d => d.Count > 0)
                    .ForEach(
                    d =>
                    {
                        var product = _modelHelper.GetProductById(d.ProductId);
                        // The new piece gets the node's count, not the item's count. It is
                        // attached to the parent through the product's first tree down-interface,
                        // and FirstOrDefault passes null when the product has no such interface.
                        var piece = _runtimeHelper.CreateNewAndConnect(
                                product,
                                node.Count,
                                product.DownInterfaces.FirstOrDefault(i => i.IsTree),
                                parent, context);
                        _runtimeHelper.Connect(node, interfaceInfo, piece, context);
                    });
            }

            return true;
        }
    }
}
