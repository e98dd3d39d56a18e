/*
 * Upgrades project files whose version is "4.8" or older by deleting every node whose product id
 * is 516. Each deleted node's id is also removed from other nodes' connections on interface 110.
 * The edited node list is written back to storage.Nodes, and newer files are returned unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;
using static Ixdalin.ST.SystemsDesigner.Foundation.ArgumentChecker;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class RemoveAspirationSmokeStorageValidator : IStorageValidator
{
    private const string VersionUntilNeedsValidation = "4.8";

    private const int ASMAdditionalHeadProductId = 516;
    private const int ForCONPrimaryLineClientsInterfaceId = 110;

    private readonly IProjectFileHandler _projectFileHandler;

    public RemoveAspirationSmokeStorageValidator(IProjectFileHandler projectFileHandler)
    {
        _projectFileHandler = projectFileHandler;
    }

    public Storage ValidateStorage(Storage storage, IRuntimeContext context)
    {
        ArgumentChecker.ThrowIfNullFast(storage);
        ArgumentChecker.ThrowIfNullFast(context);

        if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out string _))
        {
            List<NodeStorage> allNodes = storage.Nodes.ToList();
            // Matches are collected into a separate list first, so deleting from allNodes never
            // changes the list being enumerated.
            List<NodeStorage> aSMAdditionalHeads = allNodes
                .Where(n => n.ProductId == ASMAdditionalHeadProductId).ToList();

            aSMAdditionalHeads.ForEach(aSMAdditionalHead =>
            {
                RemoveProductAndUpdateConnections(aSMAdditionalHead, allNodes);
            });

            storage.Nodes = allNodes.ToArray();
        }

        return storage;
    }

    private void RemoveProductAndUpdateConnections(NodeStorage aSMAdditionalHead, List<NodeStorage> allNodes)
    {
        // Each node is scanned, and only its first connection on interface 110 is examined.
        allNodes.ForEach(n =>
        {
            ConnectionStorage forCONPrimaryLineClientsConnection = n.Connections.FirstOrDefault(c => c.InterfaceId == ForCONPrimaryLineClientsInterfaceId);

            if (forCONPrimaryLineClientsConnection is not null)
            {
                if (forCONPrimaryLineClientsConnection.Nodes.Any(p => p == aSMAdditionalHead.NodeId))
                {
                    List<int> nodes = forCONPrimaryLineClientsConnection.Nodes.ToList();
                    // List.Remove drops only the first occurrence: [3, 8, 8] without 8 gives [3,
                    // 8].
                    nodes.Remove(aSMAdditionalHead.NodeId);

                    forCONPrimaryLineClientsConnection.Nodes = nodes.ToArray();
                }
            }
        });

        // The node is removed only after the ForEach has finished, because changing allNodes
        // during List.ForEach would throw.
        allNodes.Remove(aSMAdditionalHead);
    }
}
