/*
 * Migrates HV relay output-line client links of product 586 to the RHV clients interface in
 * project files that pass the version check against "4.3". Both interface ids are resolved by name
 * in the constructor. ValidateStorage copies the nodes into _allNodesInStorageEditable, which
 * GetNode uses to resolve linked node ids. For each 586 node that has an old-interface connection,
 * that connection is retagged. Then each node listed on its RHV-interface connection has its own
 * old connection retagged and its product id mapped. The storage is edited in place and returned.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class UpdateFlmProductsStorageValidator : IStorageValidator
    {
        private const string VersionUntilNeedsValidation = "4.3";
        /// <summary>
        /// Nodes with this product id start the migration; the linked client nodes are reached
        /// through its connections.
        /// </summary>
        private const int ProductIdNeedsToBeUpdate = 586;
        /// <summary>
        /// UpdateProductId maps 376 to 622 and 377 to 621, so the new ids come in the opposite
        /// order to the old ones.
        /// </summary>
        private const int OldProductId_Fns_R = 376;
        private const int OldProductId_Fns_Y = 377;
        private const int NewProductId_Fns_R = 622;
        private const int NewProductId_Fns_Y = 621;
        private readonly int _oldInterfaceId_HvRelayOutputLineClients;
        private readonly int _newInterfaceId_HvRelayOutputLineClientsForRhv;
        private List<NodeStorage> _allNodesInStorageEditable;
        private readonly IProjectFileHandler _projectFileHandler;

        public UpdateFlmProductsStorageValidator(IModelHelper modelHelper,
            IProjectFileHandler projectFileHandler)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);

            _projectFileHandler = projectFileHandler;
            _oldInterfaceId_HvRelayOutputLineClients =
                modelHelper.GetInterfaceIdByName(FireModelDefinitions.HVRelayOutputLineClientsInterface);
            _newInterfaceId_HvRelayOutputLineClientsForRhv =
                modelHelper.GetInterfaceIdByName(FireModelDefinitions.HVRelayOutputLineClientsForRHVInterface);
        }

        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            // The copy is refreshed on every call, before the version check, and is consulted by
            // GetNode.
            _allNodesInStorageEditable = storage.Nodes.ToList();
            if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out _))
            {
                foreach (var nodeStorage in _allNodesInStorageEditable)
                {
                    ValidateNode(nodeStorage);
                }
            }

            return storage;
        }

        private void ValidateNode(NodeStorage nodeStorage)
        {
            if (nodeStorage.ProductId == ProductIdNeedsToBeUpdate)
            {
                var oldRequires = GetConnection(nodeStorage, _oldInterfaceId_HvRelayOutputLineClients);
                if (oldRequires != null)
                {
                    // Retagging first lets the next lookup by the RHV interface id find a
                    // connection, possibly this same one, whose Nodes list gives the linked node
                    // ids.
                    UpdateConnectionId(oldRequires);
                    foreach (var relaclient in GetConnection(nodeStorage,
                        _newInterfaceId_HvRelayOutputLineClientsForRhv).Nodes)
                    {
                        var rel = GetNode(relaclient);
                        // The linked node's first connection on the old clients interface is moved
                        // to the RHV interface, so both sides match.
                        var rclient = GetConnection(rel, _oldInterfaceId_HvRelayOutputLineClients);
                        UpdateConnectionId(rclient);
                        // The product id is changed after the connection, so a linked node whose
                        // product is neither 376 nor 377 still has its connection moved but keeps
                        // its product id.
                        UpdateProductId(rel);
                    }
                }
            }
        }

        private void UpdateConnectionId(ConnectionStorage connectionNode)
        {
            connectionNode.InterfaceId = _newInterfaceId_HvRelayOutputLineClientsForRhv;
        }

        /// <summary>
        /// Any id other than 376 or 377 is left alone, so running this on a node that has already
        /// been mapped changes nothing.
        /// </summary>
        private void UpdateProductId(NodeStorage productNodeStorage)
        {
            if (productNodeStorage.ProductId == OldProductId_Fns_R)
            {
                productNodeStorage.ProductId = NewProductId_Fns_R;
                return;
            }

            if (productNodeStorage.ProductId == OldProductId_Fns_Y)
            {
                productNodeStorage.ProductId = NewProductId_Fns_Y;
            }
        }

        private ConnectionStorage GetConnection(NodeStorage nodeStorage, int interfaceId)
        {
            return nodeStorage.Connections.FirstOrDefault(c => c.InterfaceId == interfaceId);
        }

        private NodeStorage GetNode(int nodeId)
        {
            // First throws InvalidOperationException when the id is not in the copy taken by
            // ValidateStorage.
            return _allNodesInStorageEditable.First(e => e.NodeId == nodeId);
        }
    }
}
