/*
 * Removes every FCH-T320-FSA detector node from projects whose file version is 4.10 or older and
 * whose country passes the Vde0833_Dedication localized rule. The country is read from the
 * panel-system node's ProjectCountry property. Each detector is first unlinked from the
 * primary-line clients connection of the node that lists it. The node reached through that node's
 * requires-tree connection then receives an error naming the detector's CTN and TSZ 0400, and
 * finally the detector is dropped from the working list. The modified list replaces storage.Nodes
 * only when both conditions hold.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Removes fire detector FCH-T320-FSA from projects dedicated to VDE 0833.
    /// </summary>
    public class RemoveTypeDetectorFchT320FsaStorageValidator : IStorageValidator
    {
        private const string VersionUntilNeedsValidation = "4.10";
        private const string Tsz0400Name = "TSZ 0400";
        private const int FchT320FsaProductId = 163;
        private const int PanelSystemProductId = 408;
        private readonly IProjectFileHandler _projectFileHandler;
        private readonly ILocalizedRules _localizedRules;
        private readonly IModelHelper _modelHelper;
        private readonly int _interface4ConPrimaryLineClients;
        private readonly int _interface4ConPrimaryLineRequiresTree;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveTypeDetectorFchT320FsaStorageValidator" /> class.
        /// </summary>
        /// <param name="projectFileHandler">The project file handler.</param>
        /// <param name="localizedRules">The localized rules.</param>
        /// <param name="modelHelper">The model helper</param>
        public RemoveTypeDetectorFchT320FsaStorageValidator(
            IProjectFileHandler projectFileHandler,
            ILocalizedRules localizedRules,
            IModelHelper modelHelper)
        {
            _projectFileHandler = projectFileHandler;
            _localizedRules = localizedRules;
            _modelHelper = modelHelper;
            // Interface ids are resolved by name once here, so every ValidateStorage call reuses
            // them.
            _interface4ConPrimaryLineClients = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.Interface4CONPrimaryLineClients);
            _interface4ConPrimaryLineRequiresTree =
                _modelHelper.GetInterfaceIdByName(FireModelDefinitions.Interface4ConPrimaryLineRequiresTree);
        }

        /// <inheritdoc />
        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            var panelSystemNode = storage.Nodes.FirstOrDefault(n => n.ProductId == PanelSystemProductId);

            // This is null when there is no panel-system node or no ProjectCountry property, and
            // that null is still passed to the rule check.
            string projectCountry = panelSystemNode?.PropertyBagStorage.Properties
                .FirstOrDefault(p => p.PropertyId == "ProjectCountry")?.Value.ToString();

            bool projectSupportsCountry = _localizedRules.IsValid("Vde0833_Dedication", projectCountry);
            bool projectVersionNeedsValidation =
                _projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out _);

            // Both checks have already run at this point, so the localized rule is consulted even
            // for files newer than 4.10.
            bool needsValidation = projectSupportsCountry && projectVersionNeedsValidation;
            if (needsValidation)
            {
                var allNodes = storage.Nodes.ToList();
                // The detector nodes are snapshotted with ToList because
                // RemoveProductAndUpdateConnections removes from allNodes; enumerating allNodes
                // directly while removing from it would throw.
                allNodes
                    .Where(n => n.ProductId == FchT320FsaProductId)
                    .ToList()
                    .ForEach(fchNode => RemoveProductAndUpdateConnections(fchNode, allNodes));

                storage.Nodes = allNodes.ToArray();
            }

            return storage;
        }

        private void RemoveProductAndUpdateConnections(NodeStorage fchNode,
            List<NodeStorage> allNodes)
        {
            // Finds the first node whose primary-line clients connection contains the detector id.
            // The == true comparison treats a node lacking that connection (null from ?.) as no
            // match, and First throws if no node matches.
            var districtNode = allNodes.First(n =>
                    n.Connections
                        .FirstOrDefault(i => i.InterfaceId == _interface4ConPrimaryLineClients)?.Nodes
                        .Any(p => p == fchNode.NodeId)
                         == true
            );
            var primaryLineConnection = districtNode.Connections.First(i =>
                    i.InterfaceId == _interface4ConPrimaryLineClients);
            var existingNodes = primaryLineConnection.Nodes.ToList();
            // List.Remove drops only the first occurrence of the id.
            existingNodes.Remove(fchNode.NodeId);
            primaryLineConnection.Nodes = existingNodes.ToArray();
            var fConNode = Get4Con(districtNode, allNodes);
            RegisterErrorMessage(fConNode);
            allNodes.Remove(fchNode);
        }

        private NodeStorage Get4Con(NodeStorage nodeStorage, List<NodeStorage> allNodes)
        {
            // Takes the first id of the district node's requires-tree connection; First throws if
            // that connection is missing or empty.
            int fConNodeId = nodeStorage.Connections
                    .First(c => c.InterfaceId == _interface4ConPrimaryLineRequiresTree)
                    .Nodes.First();
            return allNodes.FirstOrDefault(x => x.NodeId == fConNodeId);
        }

        private void RegisterErrorMessage(NodeStorage node)
        {
            // The message shows the product's CTN, looked up by id, rather than a friendly name.
            string productName = _modelHelper.GetProductById(FchT320FsaProductId).Ctn;
            node.Errors.Add(new NodeStorageError()
            {
                ErrorType = ErrorTypes.Error | ErrorTypes.Changeable,
                ErrorMessage = string.Format(Resources.ProductAutoRemovedDueToReconfigurationOfProductsMessage, productName, Tsz0400Name),
            });
        }
    }
}
