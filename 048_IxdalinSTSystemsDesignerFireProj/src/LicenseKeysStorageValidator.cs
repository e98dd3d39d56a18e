/*
 * Upgrades the node graph of project files whose version is "4.1" or older, as judged by
 * IsFileOlderOrEqualThanVersion; newer files are returned untouched. Each panel is a node with a
 * connection on the panel-to-system interface. For every node in a panel's
 * panel-interface-to-panel list, the extension nodes it reaches through the two extensions
 * interfaces are relinked to the panel over the networking extensions interface, and they receive
 * the node's TaxonomySelection property. That intermediate node is then detached from the panel
 * and queued for deletion. The three mutable fields hold per-call state, and they are reset at the
 * start of each upgrade run, so the private helpers work only while ValidateStorage is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using static Ixdalin.ST.SystemsDesigner.Foundation.ArgumentChecker;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class LicenseKeysStorageValidator : IStorageValidator
{
    private const string VersionUntilNeedsValidation = "4.1";
    private const int Adc5000OpcProductId = 38;
    private const int Adc5000VaProductId = 39;
    private const int Adc5000OpcVaProductId = 40;
    private const int OpcExtensionsInterfaceId = 224;
    private const int VaExtensionsInterfaceId = 225;
    private const string ApplicationTitle = "ApplicationTitle";
    private const string TaxonomySelectionPropertyId = "TaxonomySelection";

    private readonly int _networkingExtensionsId;
    private readonly int _panelInterfaceToPanelId;
    private readonly int _panelToSystemId;
    private readonly IProjectFileHandler _projectFileHandler;
    private readonly ILocalizationService _localizationService;

    /// <summary>
    /// Ids of intermediate nodes to delete once every panel is processed; an id is added at most
    /// once.
    /// </summary>
    private List<int> _nodesToRemove;
    /// <summary>
    /// Working copy of the node array; lookups and deletions go through it, and it becomes the new
    /// storage.Nodes.
    /// </summary>
    private List<NodeStorage> _allNodesInStorageEditable;
    /// <summary>
    /// Target for backwards-compatibility warnings: the first stored node, or null when the storage
    /// has no nodes.
    /// </summary>
    private NodeStorage _systemNode;

    public LicenseKeysStorageValidator(IModelHelper modelHelper, IProjectFileHandler projectFileHandler, ILocalizationService localizationService)
    {
        ArgumentChecker.ThrowIfNullFast(modelHelper);
        _projectFileHandler = projectFileHandler;
        _localizationService = localizationService;
        // Interface ids are resolved once by name here, so every call reuses the same three
        // values.
        _networkingExtensionsId = modelHelper.GetInterfaceIdByName(PropertyDefinitions.NetworkingExtensionsInterface);
        _panelInterfaceToPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);
        _panelToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
    }

    public Storage ValidateStorage(Storage storage, IRuntimeContext context)
    {
        ArgumentChecker.ThrowIfNullFast(storage);
        ArgumentChecker.ThrowIfNullFast(context);

        if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out string _))
        {
            _nodesToRemove = new List<int>();
            _allNodesInStorageEditable = storage.Nodes.ToList();
            _systemNode = storage.Nodes.Length > 0 ? storage.Nodes[0] : null;

            // Iterates the original array, not the working list, so queued deletions cannot
            // disturb the loop.
            foreach (NodeStorage nodeStorage in storage.Nodes)
            {
                bool isPanel = nodeStorage.Connections.Any(c => c.InterfaceId == _panelToSystemId);
                if (isPanel)
                {
                    CheckPanelInfo(nodeStorage);
                }
            }

            // Deletion happens only after all panels are handled, because later panels may still
            // look up nodes that are queued for removal.
            storage.Nodes = DeleteLicensesKey();
        }

        return storage;
    }

    private void CheckPanelInfo(NodeStorage panel)
    {
        List<int> allNodesConnectedPanelInterface = GetAllNodesConnectedPanelInterface(panel);

        foreach (int nodeIdConnectedToPanelInterface in allNodesConnectedPanelInterface)
        {
            UpdateStorage(panel, nodeIdConnectedToPanelInterface);
        }
    }

    private void UpdateStorage(NodeStorage panel, int nodeIdConnectedToPanelInterface)
    {
        // Empty when the node has no connection on either extensions interface; UpdatePanel still
        // runs in that case.
        List<ConnectionStorage> extensionsIds = GetLicenseKeysConnection(nodeIdConnectedToPanelInterface);
        foreach (ConnectionStorage extensionsConnection in extensionsIds)
        {
            UpdateExtensoesByLicenseKey(panel, extensionsConnection, nodeIdConnectedToPanelInterface);
        }

        UpdatePanel(extensionsIds, panel, nodeIdConnectedToPanelInterface);
    }

    private void UpdateExtensoesByLicenseKey(NodeStorage panel, ConnectionStorage extensionsConnection, int licenseKeyNodeId)
    {
        // Uses the first node of the connection as the extension; an empty connection yields id 0.
        int extensionNodeId = extensionsConnection.Nodes.Any() ? extensionsConnection.Nodes[0] : 0;
        UpdateExtension(panel, licenseKeyNodeId, extensionNodeId);
        UpdateExtensionInfoInPanel(panel, extensionNodeId);
    }

    private void UpdateExtensionInfoInPanel(NodeStorage panel, int extensionNodeId)
    {
        // Connections is an array, so it is copied to a list, changed, and assigned back.
        List<ConnectionStorage> connections = panel.Connections.ToList();
        ConnectionStorage networkingExtensionsConnection = connections.FirstOrDefault(i => i.InterfaceId == _networkingExtensionsId);
        if (networkingExtensionsConnection is null)
        {
            // Created with an empty node array when the panel has no networking extensions
            // connection yet.
            networkingExtensionsConnection = new ConnectionStorage { InterfaceId = _networkingExtensionsId, Nodes = new int[0] };
            connections.Add(networkingExtensionsConnection);
        }

        List<int> networkingConnectedNodes = networkingExtensionsConnection.Nodes.ToList();
        // Appends with no duplicate check.
        networkingConnectedNodes.Add(extensionNodeId);
        networkingExtensionsConnection.Nodes = networkingConnectedNodes.ToArray();

        panel.Connections = connections.ToArray();
    }

    private void UpdateExtension(NodeStorage panel, int licenseKeyNodeId, int extensionNodeId)
    {
        // First throws if no node in the working list has this id.
        NodeStorage newExtensionNode = _allNodesInStorageEditable.First(n => n.NodeId == extensionNodeId);
        ConnectionStorage connection = GetConnectionByExtension(extensionNodeId);

        List<PropertyBagStorageProperty> properties = newExtensionNode.PropertyBagStorage.Properties.ToList();
        PropertyBagStorageProperty property = GetPropertyBagByLicenseKey(licenseKeyNodeId);
        // Without a TaxonomySelection property on the license key node, the extension's properties
        // stay unchanged.
        if (property is not null)
        {
            properties.Add(property);
            newExtensionNode.PropertyBagStorage.Properties = properties.ToArray();
        }
        // Reuses the extension's own extensions connection: its interface becomes networking
        // extensions, and its first node becomes the panel.
        connection.InterfaceId = _networkingExtensionsId;
        connection.Nodes[0] = panel.NodeId;
    }

    private void UpdatePanel(List<ConnectionStorage> licenseKeysConnection, NodeStorage panel, int nodeIdConnectedToPanelInterface)
    {
        bool hasLicenseKeys = CheckIfExistsLicenseKeysProductsInNodeId(nodeIdConnectedToPanelInterface);

        // Acts if the node had extension connections or carries one of the three listed product
        // ids.
        if (licenseKeysConnection.Any() || hasLicenseKeys)
        {
            CheckIfFileWasCreatedInAppVersion1_1(licenseKeysConnection, hasLicenseKeys);

            // Guards against queuing the same node twice when it appears under more than one
            // panel.
            if (!_nodesToRemove.Exists(n => n == nodeIdConnectedToPanelInterface))
            {
                _nodesToRemove.Add(nodeIdConnectedToPanelInterface);
            }

            // Rebuilds the list from the panel and drops the first occurrence of the node, e.g.
            // [5, 7, 9] without 7 gives [5, 7 removed] = [5, 9].
            List<int> panelNodesId = GetAllNodesConnectedPanelInterface(panel);
            panelNodesId.Remove(nodeIdConnectedToPanelInterface);

            // This connection exists because the node id was read from it in CheckPanelInfo.
            panel.Connections.First(i => i.InterfaceId == _panelInterfaceToPanelId).Nodes = panelNodesId.ToArray();
        }
    }

    private void CheckIfFileWasCreatedInAppVersion1_1(List<ConnectionStorage> licenseKeysConnection, bool hasLicenseKeys)
    {
        // The warning is raised only for a node with a listed product id but no extension
        // connections.
        if (!licenseKeysConnection.Any() & hasLicenseKeys)
        {
            string applicationTitle = _localizationService.GetValue(ApplicationTitle);
            // Formats the resource message with the localized application title and the networking
            // view title.
            _systemNode.Errors.Add(new NodeStorageError
            {
                ErrorType = ErrorTypes.Warning | ErrorTypes.Restrict | ErrorTypes.Designer,
                ErrorMessage = string.Format(Resources.BackwardsCompatibilityInsertPortsError, applicationTitle, Resources.NetworkingViewTitle),
            });
        }
    }

    private List<int> GetAllNodesConnectedPanelInterface(NodeStorage nodeStorage)
    {
        // Returns a new list, so callers can edit it freely; it is empty when the panel has no
        // such connection.
        return (nodeStorage.Connections.FirstOrDefault(i => i.InterfaceId == _panelInterfaceToPanelId)?.Nodes.ToList()) ?? new List<int>();
    }

    private bool CheckIfExistsLicenseKeysProductsInNodeId(int nodeIdConnectedToPanelInterface)
    {
        // True only if a node with this id exists and its ProductId is one of the three constants.
        return _allNodesInStorageEditable.Any(n => n.NodeId == nodeIdConnectedToPanelInterface &&
                                                   (n.ProductId == Adc5000OpcProductId || n.ProductId == Adc5000VaProductId || n.ProductId == Adc5000OpcVaProductId));
    }

    private List<ConnectionStorage> GetLicenseKeysConnection(int nodeIdConnectedToPanelInterface)
    {
        // Collects every connection on either extensions interface; the list is empty when the
        // node is absent.
        return (_allNodesInStorageEditable.FirstOrDefault(n => n.NodeId == nodeIdConnectedToPanelInterface)?.Connections
            .Where(i => i.InterfaceId == OpcExtensionsInterfaceId || i.InterfaceId == VaExtensionsInterfaceId).ToList()) ?? new List<ConnectionStorage>();
    }

    private ConnectionStorage GetConnectionByExtension(int extensionNodeId)
    {
        // Returns the first matching connection, or null when the extension has none.
        return _allNodesInStorageEditable.First(e => e.NodeId == extensionNodeId).Connections
            .FirstOrDefault(c => c.InterfaceId == OpcExtensionsInterfaceId || c.InterfaceId == VaExtensionsInterfaceId);
    }

    private PropertyBagStorageProperty GetPropertyBagByLicenseKey(int licenseKeyNodeId)
    {
        NodeStorage licenseKeyNode = _allNodesInStorageEditable.FirstOrDefault(n => n.NodeId == licenseKeyNodeId);
        // Matches the property id ordinally, so the comparison is case-sensitive; the result is
        // null when either the node or the property is missing.
        return licenseKeyNode?.PropertyBagStorage.Properties.FirstOrDefault(t => t.PropertyId.Equals(TaxonomySelectionPropertyId, StringComparison.Ordinal));
    }

    private NodeStorage[] DeleteLicensesKey()
    {
        // Removes every node carrying each queued id.
        _nodesToRemove.ForEach(id => { _allNodesInStorageEditable.RemoveAll(no => no.NodeId == id); });

        return _allNodesInStorageEditable.ToArray();
    }
}
