/*
 * Migrates NZM control line trees in projects loaded from files at or before version 4.8. For each
 * NZM node (product id 10), CheckStorage rewrites old control line interface ids on its
 * connections and then passes each connected old control line node (product 484) to
 * UpdateControlLine. That method switches the line to product 654 and rewrites the interfaces and
 * product ids of every node connected to it. RemoveUnavailableProducts then drops connected nodes
 * with removable product ids, logs an error on the NZM node for each one, and replaces
 * storage.Nodes.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class UpdateNzmNewTreeStorageValidator : IStorageValidator
    {
        private const string VersionUntilNeedsValidation = "4.8";
        private const int NzmProductId = 10;
        private const int NacProductId = 319;
        private const int OldControlLine = 484;
        private const int NewControlLineNZM = 654;
        private const int OldControlLineClientsInterface = 118;
        private const int NewControlLineClientsInterface = 413;
        private const int OldControlLineRequiresTreeInterface = 117;
        private const int NewControlLineRequiresTreeInterface = 414;

        /// <summary>
        /// Resolved once in the constructor; each removed product fills it with two arguments.
        /// </summary>
        private readonly string _errorMessageFormat;
        private readonly IModelHelper _modelHelper;
        private readonly IProductNameHander _productNameHander;
        private readonly IProjectFileHandler _projectFileHandler;

        /// <summary>
        /// Connected products with these ids are deleted rather than remapped. None of them is a
        /// key of ProductsToUpdate.
        /// </summary>
        private readonly List<int> ProductsToRemove = new List<int> { 617, 618, 619, 620 };
        /// <summary>
        /// Old product id to replacement id; for example, a connected node with id 364 becomes 655.
        /// Ids that are not listed keep their value.
        /// </summary>
        private readonly Dictionary<int, int> ProductsToUpdate = new Dictionary<int, int>
        {
            { 364, 655 }, { 378, 656 }, { 379, 657 }, { 380, 658 }, { 381, 659 }, { 358, 660 }, { 360, 661 }, { 361, 662 },
            { 362, 663 }, { 384, 664 }, { 385, 665 }, { 386, 666 }, { 387, 667 }, { 142, 668 }, { 143, 669 }, { 363, 670 },
            { 365, 671 }, { 366, 672 }, { 370, 673 }, { 372, 674 }, { 374, 675 }, { 367, 676 }, { 368, 677 }, { 369, 678 }, 
            { 371, 679 }, { 373, 680 }, { 359, 681 }
        };

        public UpdateNzmNewTreeStorageValidator(IProjectFileHandler projectFileHandler, IProductNameHander productNameHander, IModelHelper modelHelper,
            ILocalizationService localizationService)
        {
            _modelHelper = modelHelper;
            _productNameHander = productNameHander;
            _projectFileHandler = projectFileHandler;
            _errorMessageFormat = localizationService.GetValue(Resources.ProductAutoRemovedDueToReconfigurationOfProductsMessage);
        }

        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out _))
            {
                CheckStorage(storage);
            }

            return storage;
        }

        private void CheckStorage(Storage storage)
        {
            var allOldControlLines = storage.Nodes.Where(n => n.ProductId == NzmProductId).ToList();
            if (allOldControlLines.Count > 0)
            {
                foreach (var nzmNode in allOldControlLines)
                {
                    UpdateControlLineInterfaces(nzmNode.Connections);
                    // ToList takes a snapshot because UpdateControlLine replaces storage.Nodes and
                    // changes each line's product id while this loop runs.
                    foreach (var oldControlLine in storage.Nodes.Where(n => n.ProductId == OldControlLine && n.Connections.Where(c => c.Nodes.Contains(nzmNode.NodeId)).Any()).ToList())
                    {
                        UpdateControlLine(nzmNode.NodeId, oldControlLine, storage);
                    }
                }
            }
        }

        private void UpdateControlLine(int nzmNodeId, NodeStorage controlLine, Storage storage)
        {
            controlLine.ProductId = NewControlLineNZM;
            UpdateControlLineInterfaces(controlLine.Connections);
            // Collects every node with a connection that lists the line's id, which can include
            // the NZM node. Its interfaces are already rewritten and its id is not a key in
            // ProductsToUpdate, so it passes through unchanged.
            List<NodeStorage> controlLineProducts = storage.Nodes.Where(n =>
                n.Connections.Where(c => c.Nodes.Contains(controlLine.NodeId)).Any()).ToList();
            foreach (var product in controlLineProducts)
            {
                UpdateProduct(product);
            }

            // Runs after the remapping; the removable ids are never remapped, so they still match
            // here.
            storage.Nodes = RemoveUnavailableProducts(nzmNodeId, controlLineProducts, storage.Nodes.ToList());
        }

        private NodeStorage[] RemoveUnavailableProducts(int nzmNodeId, List<NodeStorage> controlLineProducts, List<NodeStorage> allNodes)
        {
            var nac = _modelHelper.GetProductById(NacProductId);
            var nacDescription = _productNameHander.GetNameByAspects(nac, "Category", "DeviceType");
            // Only nodes connected to this control line are candidates; matching products
            // elsewhere in the project stay.
            var wrongNodes = allNodes.Where(n => controlLineProducts.Contains(n) && ProductsToRemove.Any(p => p == n.ProductId))
                .ToList();
            wrongNodes.ForEach(node =>
            {
                var missingProduct = _modelHelper.GetProductById(node.ProductId);
                var missingProductDescription = _productNameHander.GetNameByAspects(missingProduct, "Type");
                // Errors are added before any removal. The NZM node is never a candidate, because
                // its product id 10 is not in ProductsToRemove.
                allNodes.FirstOrDefault(n => n.NodeId == nzmNodeId)
                    .Errors.Add(new NodeStorageError
                    {
                        ErrorType = ErrorTypes.ValidationLoadError,
                        ErrorMessage = string.Format(_errorMessageFormat, missingProductDescription + " (" + missingProduct.Ctn + ")", nacDescription)
                    });
            });

            // Nodes are removed by NodeId. The next pass deletes those ids from the Nodes list of
            // every remaining connection, so no connection points at a removed node.
            wrongNodes.ForEach(node => allNodes.RemoveAll(no => no.NodeId == node.NodeId));
            allNodes.ForEach(node =>
            {
                foreach (var conn in node.Connections)
                {
                    conn.Nodes = conn.Nodes.Where(n => !wrongNodes.Where(wn => wn.NodeId == n).Any()).ToArray();
                }
            });
            return allNodes.ToArray();
        }

        private void UpdateProduct(NodeStorage product)
        {
            UpdateControlLineInterfaces(product.Connections);
            if (ProductsToUpdate.ContainsKey(product.ProductId))
            {
                product.ProductId = ProductsToUpdate[product.ProductId];
            }
        }

        /// <summary>
        /// Maps 118 to 413 and 117 to 414 and leaves other ids alone. The else stops a connection
        /// from changing twice. Repeating the call has no effect, because the new ids match neither
        /// old one.
        /// </summary>
        private static void UpdateControlLineInterfaces(ConnectionStorage[] connections)
        {
            foreach (var connection in connections)
            {
                if (connection.InterfaceId == OldControlLineClientsInterface)
                {
                    connection.InterfaceId = NewControlLineClientsInterface;
                }
                else if (connection.InterfaceId == OldControlLineRequiresTreeInterface)
                {
                    connection.InterfaceId = NewControlLineRequiresTreeInterface;
                }
            }
        }
    }
}
