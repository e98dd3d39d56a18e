using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// A storage validator to remove existing FCS-LHD-2EN product instances from RHV open collective connections.
    /// </summary>
    /// <seealso cref="Ixdalin.ST.SystemsDesigner.Common.Model.IStorageValidator"/>
    public class RemoveLhdFromRhvStorageValidator : IStorageValidator
    {
        /// <summary>
        /// Projects saved with this version or earlier are filtered; newer files pass through
        /// unchanged.
        /// </summary>
        private const string VersionUntilValidationNeeds = "4.5";
        private readonly IProjectFileHandler _projectFileHandler;
        private readonly IProductNameHander _productNameHandler;
        private readonly IModelHelper _modelHelper;

        private const int FCS_LHD_2EN_id = 615;
        private const int InterfaceHVRelayOutputLineClientsForRHV_id = 344;
        private const int InterfaceHVRelayOutputLineRequiresTree_id = 289;

        private readonly string _errorMessageFormat;
        private readonly string _linearHeatDetectorName;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveLhdFromRhvStorageValidator"/> class.
        /// </summary>
        /// <param name="projectFileHandler">The project file handler.</param>
        /// <param name="localizationService">The localization service.</param>
        public RemoveLhdFromRhvStorageValidator(IProjectFileHandler projectFileHandler, ILocalizationService localizationService, IModelHelper modelHelper, IProductNameHander productNameHandler)
        {
            _projectFileHandler = projectFileHandler;
            _modelHelper = modelHelper;
            _productNameHandler = productNameHandler;

            // The display name is built once here as "<friendly name> (FCS-LHD-2EN)" and reused
            // for every error message.
            string lhdCtn = "FCS-LHD-2EN";
            string lhdFriendlyName = GetProductNameByCtn(lhdCtn, "DeviceType");
            this._linearHeatDetectorName = lhdFriendlyName + " (" + lhdCtn + ")";
            this._errorMessageFormat = localizationService.GetValue(Resources.ProductAutoRemovedDueToReconfigurationOfProductsMessage);
        }

        /// <inheritdoc />
        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            var nodes = storage.Nodes.ToList();
            // The version check is skipped when the project has no nodes.
            if (nodes.Any() && _projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilValidationNeeds, out _))
            {
                string RHVName = GetProductNameByCtn("FLM-420-I8R1-S", "Category", "DeviceType", "Characteristics");
                storage.Nodes = FilterRemovedAccessories(nodes, FCS_LHD_2EN_id, InterfaceHVRelayOutputLineClientsForRHV_id, RHVName);
            }

            return storage;
        }

        /// <summary>
        /// Filters removed accessories
        /// </summary>
        /// <param name="allNodes">The list of all nodes of the project</param>
        /// <param name="productId">The id of the product</param>
        /// <param name="interfaceId">The interface id</param>
        /// <param name="newParentName">New parent name</param>
        /// <returns>All nodes after a filter</returns>
        private NodeStorage[] FilterRemovedAccessories(List<NodeStorage> allNodes, int productId, int interfaceId, string newParentName)
        {
            // Only detectors that are attached through the RHV client interface are removed; the
            // same product elsewhere in the project stays.
            var removingLHDs = allNodes.Where(node => node.ProductId == productId && node.Connections.Any(con => con.InterfaceId == interfaceId)).ToList();
            removingLHDs.ForEach(node =>
            {
                // Single throws unless the detector has exactly one RHV client connection holding
                // exactly one line node, so a malformed project fails the load here instead of
                // being silently repaired.
                int hvRelayOutputIMLineId = node.Connections.Single(c => c.InterfaceId == InterfaceHVRelayOutputLineClientsForRHV_id).Nodes.Single();
                var hvRelayOutputIMLine = allNodes.Single(n => n.NodeId == hvRelayOutputIMLineId);
                // The error goes to the RHV module that owns the line, not to the line itself, so
                // the user sees it on a device that is still in the project.
                int flm420rhvId = hvRelayOutputIMLine.Connections.Single(c => c.InterfaceId == InterfaceHVRelayOutputLineRequiresTree_id).Nodes.Single();
                allNodes.Single(n => n.NodeId == flm420rhvId).Errors.Add(new NodeStorageError()
                {
                    ErrorType = ErrorTypes.Error | ErrorTypes.Changeable,
                    ErrorMessage = string.Format(this._errorMessageFormat, _linearHeatDetectorName, newParentName),
                });
                // The whole client connection is dropped from the line, not only the detector's
                // id, so any other client on that interface is detached too.
                hvRelayOutputIMLine.Connections = hvRelayOutputIMLine.Connections.Where(c => c.InterfaceId != InterfaceHVRelayOutputLineClientsForRHV_id).ToArray();
            });
            // Nodes are removed in a second pass because the first pass still looks up lines and
            // modules in allNodes.
            removingLHDs.ForEach(node => allNodes.RemoveAll(no => no.NodeId == node.NodeId));

            return allNodes.ToArray();
        }


        /// <summary>
        /// Gets the name of the product by its CTN.
        /// </summary>
        /// <param name="ctn">The CTN.</param>
        /// <param name="aspects">The aspect list to give.</param>
        /// <returns>The friendly name o the product.</returns>
        private string GetProductNameByCtn(string ctn, params string[] aspects)
        {
            // Returns null when no product has the given CTN; the name handler then receives null.
            var lhdProduct = _modelHelper.AllProducts.FirstOrDefault(s => s.Ctn == ctn);
            return _productNameHandler.GetNameByAspects(lhdProduct, aspects);
        }
    }
}
