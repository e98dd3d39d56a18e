/*
 * Splits any node whose Count is above 1 into single-count nodes when its product lacks the
 * SupportsQuantity attribute. This runs only for project files the handler reports as at or below
 * version "4.5". ValidateStorage resolves the attribute id into a field that IsCountInconsistent
 * reads, so that lookup must come first. Each split inserts copies right after the original in
 * Storage.Nodes and adds their ids to the connection lists of peer nodes. New ids count up from
 * the original node count.
 */
using System.Collections.Generic;
using System.Linq;

using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    public class QuantityStorageValidator : IStorageValidator
    {
        private const string VersionUntilNeedsValidation = "4.5";

        public QuantityStorageValidator(IProjectFileHandler projectFileHandler)
        {
            _projectFileHandler = projectFileHandler;
        }

        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            // Nodes are checked only when the handler reports the file at or below the version
            // constant; otherwise the storage is returned untouched.
            if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out _))
            {
                _supportsQuantityId = context.Helper.GetAttributeId("SupportsQuantity");

                // New ids are maxNodeId + 1, + 2 and so on, running across all split nodes.
                // Example: with 3 nodes where the one at index 1 has Count 3, the copies get ids 4
                // and 5, and 5 carries over to the next split.
                int maxNodeId = storage.Nodes.Length;
                // foreach evaluates storage.Nodes once, so reassigning the array inside the loop
                // keeps the iteration on the original nodes, and inserted copies are never
                // visited.
                foreach (NodeStorage nodeStorage in storage.Nodes)
                {
                    ProductInfo productInfo = context.Helper.GetProductById(nodeStorage.ProductId);

                    // Product does not support quantity, but count is greater than 1 --> inconsistent count
                    if (IsCountInconsistent(productInfo, nodeStorage))
                    {
                        maxNodeId = UpdateStorageNodeCountInconsistent(storage, nodeStorage, maxNodeId);
                    }
                }
            }

            return storage;
        }

        private int UpdateStorageNodeCountInconsistent(Storage storage, NodeStorage nodeStorage, int newNodeId)
        {
            // To Keep the order of the nodes in a storage, we use a new List and then convert to an Array
            List<NodeStorage> newListOfStorageNodes = storage.Nodes.ToList();

            int originalNodeIndexOf = newListOfStorageNodes.IndexOf(nodeStorage);
            int originalCount = nodeStorage.Count;
            // The original keeps one unit, and each of the remaining Count - 1 units becomes a new
            // node.
            nodeStorage.Count = 1;

            for (int indexOfNewElement = 1; indexOfNewElement < originalCount; indexOfNewElement++)
            {
                newNodeId = newNodeId + 1;
                // Copy k goes to originalIndex + k, directly after the original and the earlier
                // copies. Example: nodes [a, b, c] with b split into ids 4 and 5 give [a, b, 4, 5,
                // c].
                newListOfStorageNodes = InsertNewNodeInStorage(nodeStorage, newListOfStorageNodes, newNodeId,
                    originalNodeIndexOf, indexOfNewElement);
                UpdateNodeConnectionsInStorage(nodeStorage, newListOfStorageNodes, newNodeId, indexOfNewElement);
            }

            storage.Nodes = newListOfStorageNodes.ToArray();
            return newNodeId;
        }

        private List<NodeStorage> InsertNewNodeInStorage(NodeStorage nodeStorage, List<NodeStorage> newListOfStorageNodes, int maxIndexOfNodeId, int originalNodeIndexOf, int indexOfNewElement)
        {
            NodeStorage newNode = new NodeStorage
            {
                NodeId = maxIndexOfNodeId,
                ProductId = nodeStorage.ProductId,
                Count = 1,
                Connections = nodeStorage.Connections,
                PropertyBagStorage = nodeStorage.PropertyBagStorage
            };

            newListOfStorageNodes.Insert(originalNodeIndexOf + indexOfNewElement, newNode);
            return newListOfStorageNodes;
        }

        private void UpdateNodeConnectionsInStorage(NodeStorage nodeStorage, List<NodeStorage> newListOfStorageNodes, int newNodeId, int indexOfNewElement)
        {
            // For every peer id in each of the original's connections, the peer's connection with
            // the same InterfaceId receives the new id. First throws if the peer node or a
            // matching interface is absent.
            foreach (ConnectionStorage connectionStorage in nodeStorage.Connections)
            {
                // First iterate through all the connectionStorages
                foreach (int nodesConnection in connectionStorage.Nodes)
                {
                    // Find the node that has the target InterfaceID
                    NodeStorage concernedNodeStorage = newListOfStorageNodes.First(no => no.NodeId == nodesConnection);

                    // Find the connection of type InterfaceId
                    ConnectionStorage concernedConnectionStorage =
                        concernedNodeStorage.Connections.First(con => con.InterfaceId == connectionStorage.InterfaceId);

                    // Add the new node there
                    List<int> connections = concernedConnectionStorage.Nodes.ToList();
                    // The new id is placed after the original and earlier copies, keeping peer
                    // lists in the same order as the node list.
                    // Copies share connection objects, so the id may already be present.
                    if (connections.Contains(newNodeId))
                    {
                        continue;
                    }

                    int indexOfNodeToBeCopied = connections.IndexOf(nodeStorage.NodeId);
                    // Example: peer list [7, 2, 9] with original id 2. Copy 1 (id 4) goes to index
                    // 2, giving [7, 2, 4, 9]; copy 2 (id 5) goes to index 3, giving [7, 2, 4, 5,
                    // 9].
                    connections.Insert(indexOfNodeToBeCopied + indexOfNewElement, newNodeId);
                    concernedConnectionStorage.Nodes = connections.ToArray();
                }
            }
        }

        private bool IsCountInconsistent(ProductInfo productInfo, NodeStorage nodeStorage)
        {
            // A product whose attributes contain the SupportsQuantity id may keep any count, and a
            // Count of 0 or 1 is never split.
            return !productInfo.Attributes.ContainsInt(_supportsQuantityId) && nodeStorage.Count > 1;
        }

        private int _supportsQuantityId;
        private readonly IProjectFileHandler _projectFileHandler;
    }
}
