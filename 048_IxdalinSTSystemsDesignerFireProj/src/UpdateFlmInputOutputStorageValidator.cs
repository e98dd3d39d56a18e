/*
 * Moves HV relay line connections from the old output-line tree interface to the input/output-line
 * tree interface in project files that pass the version check against "4.7". Both interface ids
 * are resolved by name once, in the constructor. ValidateStorage copies every node into
 * _allNodesInStorageEditable, which GetNode later searches to turn linked node ids into nodes, so
 * the copy must exist before ValidateNode runs. For products 321 and 322, the node's own
 * connection is retagged first, and then each node it links to has its old-interface connection
 * retagged as well. All edits are made in place on the storage that is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class UpdateFlmInputOutputStorageValidator : IStorageValidator
    {
        private const string VersionUntilNeedsValidation = "4.7";
        private readonly int _oldHVRelayOutputLineTree;
        private readonly int _newHVRelayInputOutputLineTree;
        /// <summary>
        /// Only nodes with these product ids start a migration; other nodes can still be changed
        /// when they are linked from one of them.
        /// </summary>
        private readonly List<int> _productsToBeUpdate = new List<int> {321, 322};
        /// <summary>
        /// Rebuilt on each ValidateStorage call and read only by GetNode.
        /// </summary>
        private List<NodeStorage> _allNodesInStorageEditable;
        private readonly IProjectFileHandler _projectFileHandler;

        public UpdateFlmInputOutputStorageValidator(IModelHelper modelHelper,
            IProjectFileHandler projectFileHandler)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);

            _projectFileHandler = projectFileHandler;
            _oldHVRelayOutputLineTree =
                modelHelper.GetInterfaceIdByName(FireModelDefinitions.HVRelayOutputLineRequiresTreeInterface);
            _newHVRelayInputOutputLineTree =
                modelHelper.GetInterfaceIdByName(FireModelDefinitions.HVRelayInOutLineRequiresTreeInterface);
        }

        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            // The copy is taken before the version check, so it is refreshed even when nothing is
            // migrated.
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
            if (_productsToBeUpdate.Contains(nodeStorage.ProductId))
            {
                // Only the node's first connection on the old interface is retagged; a node
                // without one is left as it is.
                var oldRequires = GetConnection(nodeStorage, _oldHVRelayOutputLineTree);
                if (oldRequires != null)
                {
                    // Retagging first lets the next lookup by the new interface id find a
                    // connection, possibly this same one, whose Nodes list holds the ids of the
                    // linked nodes.
                    UpdateConnectionId(oldRequires);

                    foreach (var relaclient in GetConnection(nodeStorage,
                        _newHVRelayInputOutputLineTree).Nodes)
                    {
                        var rel = GetNode(relaclient);
                        // Each linked node's own first old-interface connection is switched too,
                        // so both ends of the link use the new interface.
                        var rclient = GetConnection(rel, _oldHVRelayOutputLineTree);
                        UpdateConnectionId(rclient);
                    }
                }
            }
        }

        private void UpdateConnectionId(ConnectionStorage connectionNode)
        {
            connectionNode.InterfaceId = _newHVRelayInputOutputLineTree;
        }

        private ConnectionStorage GetConnection(NodeStorage nodeStorage, int interfaceId)
        {
            return nodeStorage.Connections.FirstOrDefault(c => c.InterfaceId == interfaceId);
        }

        private NodeStorage GetNode(int nodeId)
        {
            // First throws InvalidOperationException when no node in the copy has the requested
            // id.
            return _allNodesInStorageEditable.First(e => e.NodeId == nodeId);
        }
    }
}
