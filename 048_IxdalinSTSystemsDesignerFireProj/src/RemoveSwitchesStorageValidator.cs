/*
 * Strips single-mode and multi-mode switch nodes from projects saved with file version 4.8 or
 * older, and flags each node that lost one. ValidateStorage copies the nodes into a working list.
 * For every panel node it checks the panel itself and then each keypad linked through the panel's
 * panel-to-panel connection. For each of these nodes, the networking-elements connection lists
 * candidate ids; any id that resolves to a switch product is removed from both the working list
 * and that connection, and an error is added to the panel or keypad. The working list is written
 * back to storage only after all panels are processed.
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
    /// Removes multi mode and single mode switches from networking node projects.
    /// These switches are no longer supported.
    /// </summary>
    /// <remarks>
    /// Version 4.8 is the last one that supports networking switches.
    /// </remarks>
    internal class RemoveSwitchesStorageValidator : IStorageValidator
    {
        /// <summary>
        /// Compared through IsFileOlderOrEqualThanVersion, so a file saved exactly at this version
        /// is still processed.
        /// </summary>
        private const string VersionUntilNeedsValidation = "4.8";

        private const int PanelNetworkingElementsInterfaceId = 221;

        private const int PanelInterfaceToPanelInterfaceId = 214;
        private const int PanelProductId = 399;
        private const int SwitchSingleModeProductId = 65;
        private const int SwitchMultiModeProductId = 66;

        private readonly IProjectFileHandler _projectFileHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveSwitchesStorageValidator"/> class.
        /// </summary>
        /// <param name="projectFileHandler">The project file handler.</param>
        public RemoveSwitchesStorageValidator(IProjectFileHandler projectFileHandler)
        {
            _projectFileHandler = projectFileHandler;
        }

        /// <inheritdoc />
        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            // Newer files are returned untouched, and the node list is not even copied.
            if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out _))
            {
                List<NodeStorage> allNodes = storage.Nodes.ToList();

                // Panels are picked from the original storage.Nodes, which stays unchanged until
                // the write-back below, so removing switches from allNodes cannot disturb this
                // enumeration.
                storage.Nodes.Where(n => n.ProductId == PanelProductId)
                    .ToList()
                    .ForEach(panel => CheckPanelAndKeypads(panel, allNodes));

                storage.Nodes = allNodes.ToArray();
            }

            return storage;
        }

        private void CheckPanelAndKeypads(
            NodeStorage panel,
            List<NodeStorage> allNodes)
        {
            this.UpdateNodeStorageIfContainsSwitch(panel, allNodes);

            /* update the networking switches of the keypads */
            ConnectionStorage panelInterface =
                panel.Connections.FirstOrDefault(i => i.InterfaceId == PanelInterfaceToPanelInterfaceId);

            // A panel without the panel-to-panel connection yields an empty list, so only its own
            // switches are checked.
            List<int> connectedKeypadIds = panelInterface?.Nodes.ToList() ?? new List<int>();
            foreach (var keypadId in connectedKeypadIds)
            {
                var keypad = allNodes.FirstOrDefault(n => n.NodeId == keypadId);
                this.UpdateNodeStorageIfContainsSwitch(keypad, allNodes);
            }
        }

        private void UpdateNodeStorageIfContainsSwitch(NodeStorage networkingMainNode, List<NodeStorage> allNodes)
        {
            var networkingInterface = GetNetworkingInterface(networkingMainNode, allNodes);
            // The ids are copied into a separate list because the loop replaces
            // networkingInterface.Nodes while iterating.
            List<int> switchIds = networkingInterface?.Nodes.ToList() ?? new List<int>();
            foreach (var networkingInterfaceNode in switchIds)
            {
                /*Instead of using LINQ Single it is better here to use a simple FirstOrDefault for finding e node per ID.
                 The reason is that the Single method sometimes throws unwanted exceptions.*/
                NodeStorage obsoleteSwitch = allNodes.FirstOrDefault(n =>
                    n.NodeId == networkingInterfaceNode &&
                    (n.ProductId == SwitchSingleModeProductId ||
                     n.ProductId == SwitchMultiModeProductId));
                // Ids that resolve to any other product, or to no node at all, are left in the
                // connection.
                if (obsoleteSwitch != null)
                {
                    allNodes.Remove(obsoleteSwitch);
                    networkingInterface.Nodes = networkingInterface.Nodes.Where(n => n != networkingInterfaceNode).ToArray();
                    // One error is added per removed switch, so a node that lost two switches gets
                    // two error entries.
                    ShowObsoleteSwitchesError(networkingMainNode);
                }
            }
        }

        private ConnectionStorage GetNetworkingInterface(NodeStorage nodeStorage, List<NodeStorage> allNodes)
        {
            // Looks the node up again in the working list by id; First throws if the id is not
            // present there.
            var storageForNode = allNodes.First(n => n.NodeId == nodeStorage.NodeId);
            return storageForNode.Connections.FirstOrDefault(i => i.InterfaceId == PanelNetworkingElementsInterfaceId);
        }

        private static void ShowObsoleteSwitchesError(NodeStorage networkingNode)
        {
            string errorMessage = string.Format(Resources.NetworkingObsoleteSwitchesError);
            networkingNode.Errors.Add(new NodeStorageError
            {
                ErrorType = ErrorTypes.Error | ErrorTypes.Changeable,
                ErrorMessage = errorMessage
            });
        }
    }
}
