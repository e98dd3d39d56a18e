/*
 * Provides a switchable networking view that pairs a main content and a side selector content,
 * both sharing one NetworkingService. State changes go through SetActive: turning on walks the
 * selection up to the nearest node carrying the networking main-node attribute, and turning off
 * moves selection off a node reached through the networking extensions interface. After
 * navigating, it stores the flag, raises the Active change, points the selector at this view and
 * copies the flag onto the service. The interface and attribute ids are resolved once in the
 * constructor and reused by both navigation methods.
 */
using System.ComponentModel;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class NetworkingRepresentation : IProjectConfigurationView, INotifyPropertyChanged
    {
        private readonly IModelHelper _helper;
        private readonly ISelector _networkingSelector;
        private readonly ISelectionManager _selectionManager;
        /// <summary>
        /// Interface id used as the key into a node's Connections when leaving the networking view.
        /// </summary>
        private readonly int _networkingExtensionsId;
        /// <summary>
        /// Attribute id that marks the node at which upward navigation stops.
        /// </summary>
        private readonly int _networkingMainNodeAttributeId;
        private readonly NetworkingService _networkingService;
        private bool _isActive;

        public NetworkingRepresentation(NetworkingService networkingService, IModelHelper helper, ISelector selector, ISelectionManager selectionManager)
        {
            ArgumentChecker.ThrowIfNullFast(helper);
            MainContent = new NetworkingRepresentationContent { Service = networkingService };
            SideContent = new NetworkingRepresentationSelector { Selector = selector, Service = networkingService };
            _networkingService = networkingService;
            _networkingSelector = selector;
            _helper = helper;
            _selectionManager = selectionManager;
            _networkingExtensionsId = _helper.GetInterfaceIdByName(PropertyDefinitions.NetworkingExtensionsInterface);
            _networkingMainNodeAttributeId = _helper.GetAttributeId(FireModelDefinitions.NetworkingMainNodeAttribute);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name => "NetworkingView";
        public string DisplayName => TextResources.Resources.NetworkingViewTitle;
        public object MainContent { get; }
        public object SideContent { get; }
        public object Service => _networkingService;
        public bool Active
        {
            get
            {
                return _isActive;
            }
            set
            {
                this.Notify(PropertyChanged, nameof(Active));
            }
        }

        public bool HasSeparator => true;

        /// <summary>
        /// Returns early when the state is unchanged, so navigation and notifications run only on a
        /// real transition; navigation happens before _isActive changes and before the service is
        /// told.
        /// </summary>
        public void SetActive(bool active)
        {
            if (_isActive == active)
                return;
            if (active)
                NavigateToNetworkNode();
            else
                NavigateFromNetworkNode();
            _isActive = active;
            this.Notify(PropertyChanged, nameof(Active));
            // Only activation sets the selector's view; deactivation leaves SelectedView as it is.
            if (active)
                _networkingSelector.SelectedView = Name;
            _networkingService.Active = active;
        }

        public bool CanSwitch()
        {
            return true;
        }

        private void NavigateFromNetworkNode()
        {
            Node selectorNode = _selectionManager.State.SelectorNode;
            // Does nothing unless the selected node has a connection on the networking extensions
            // interface and that interface points down.
            if (!selectorNode.Connections.TryGetValue(_networkingExtensionsId, out var connection) || !connection.InterfaceInfo.IsDownDirection)
                return;
            // A rooted node selects the first node of that connection, otherwise its temporary
            // parent; First() throws if the connection holds no nodes.
            Node nodeToSelect = selectorNode.IsRooted ? connection.Nodes.First() : selectorNode.TemporaryParent;
            _selectionManager.SetSelected(nodeToSelect, null, null);
        }

        private void NavigateToNetworkNode()
        {
            Node selectorNode;
            // Each pass re-reads the selector node because SetSelected changes it, and the loop
            // ends once that node's product attributes contain the main-node attribute id.
            for (selectorNode = _selectionManager.State.SelectorNode; !selectorNode.ProductInfo.Attributes.ContainsInt(_networkingMainNodeAttributeId); selectorNode = _selectionManager.State.SelectorNode)
            {
                Node parent = _helper.GetParent(selectorNode, out InterfaceInfo _);
                // A node with no parent falls back to the runtime root.
                _selectionManager.SetSelected(parent ?? selectorNode.RuntimeContext.Runtime.Root, null, null);
                // If the selection is still the same node, as when a parentless root lacking the
                // attribute is reselected, break so the loop cannot spin forever.
                if ((object)_selectionManager.State.SelectorNode == selectorNode)
                    break;
            }
        }
    }
}
