namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Helper static class.
    /// </summary>
    public static class NetworkingHelper
    {
        #region Constants

        /// <summary>
        /// Maximum number of networking nodes.
        /// </summary>
        public static readonly int MaxNumberOfNetworkingNodes = 32;

        /// <summary>
        /// The ethernet copper max distance
        /// </summary>
        public static readonly int DistanceMaxEthCopper = 100;

        /// <summary>
        /// The CAN max distance
        /// </summary>
        public static readonly int DistanceMaxCan = 1000;

        /// <summary>
        /// The multi mode Optical fiber max distance
        /// </summary>
        public static readonly int DistanceMaxMultiMode = 5000;

        /// <summary>
        /// The remote keypad group
        /// </summary>
        public static readonly int RemoteKeypadGroup = 1;

        /// <summary>
        /// The licence key group
        /// </summary>
        public static readonly int LicenceKeyGroup = 2;

        /// <summary>
        /// The ethernet switch group
        /// </summary>
        public static readonly int EthernetSwitchGroup = 1;

        /// <summary>
        /// The media conveter group
        /// </summary>
        public static readonly int MediaConveterGroup = 2;

        // networking main node extension
        private const int NetworkingMainNodeExtensionValue = 2;

        /// <summary>
        /// The invalid automation identifier.
        /// </summary>
        public static readonly string InvalidAutmationId = "InvalidAutmationId";
        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified modes are compatible.
        /// </summary>
        /// <param name="mode1">The mode1.</param>
        /// <param name="mode2">The mode2.</param>
        /// <returns>
        /// <c>true</c> if compatible; otherwise <c>false</c>.
        /// </returns>
        public static bool IsCompatible(this NetworkingMode mode1, NetworkingMode mode2)
        {
            // A mode of None acts as a wildcard and matches any mode; otherwise both modes must be
            // equal.
            return (mode1 == NetworkingMode.None) || (mode2 == NetworkingMode.None) || (mode1 == mode2);
        }

        /// <summary>
        /// Determines whether the specified technologies are compatible.
        /// </summary>
        /// <param name="technology1">The technology1.</param>
        /// <param name="technology2">The technology2.</param>
        /// <returns>
        /// <c>true</c> if compatible; otherwise <c>false</c>.
        /// </returns>
        public static bool IsCompatible(this NetworkingTechnology technology1, NetworkingTechnology technology2)
        {
            // A technology of None acts as a wildcard, using the same rule as for modes.
            return (technology1 == NetworkingTechnology.None) || (technology2 == NetworkingTechnology.None) || (technology1 == technology2);
        }

        /// <summary>
        /// Gets the extension nodes.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>List of extension nodes.</returns>
        public static List<Node> GetExtensions(Node node)
        {
            var systemRuntimeContext = node.RuntimeContext;

            int extensionsId = systemRuntimeContext.Helper.GetInterfaceIdByName(PropertyDefinitions.NetworkingExtensionsInterface);

            Connection connection;
            // A node without an extensions connection gets a new empty list; the caller can change
            // the returned list without affecting the connection.
            return node.Connections.TryGetValue(extensionsId, out connection) ? connection.Nodes.ToList() : new List<Node>(0);
        }

        /// <summary>
        /// Gets the networking elements.
        /// E.g.: keypads, media converter.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>List of networking elements.</returns>
        public static List<Node> GetElements(Node node)
        {
            var elements = new List<Node>();

            var systemRuntimeContext = node.RuntimeContext;
            IModelHelper helper = systemRuntimeContext.Helper;

            int elementsId = helper.GetInterfaceIdByName(FireModelDefinitions.PanelNetworkingElementsInterface);

            int bomOrder = helper.GetAttributeId("BOMSortingOrder");
            // Returns an empty list when the connection is missing or has no nodes.
            if (node.Connections.TryGetValue(elementsId, out Connection connection)
                && connection.Nodes.Any())
            {
                // Sorted by the BOM sorting order attribute ascending. Nodes without it get
                // int.MaxValue and sort last, and OrderBy keeps their original relative order.
                elements = connection.Nodes.OrderBy(n => n.ProductInfo.Attributes.TryGet(bomOrder, out int intValue) ? intValue : int.MaxValue).ToList();
            }

            return elements;
        }

        /// <summary>
        /// Gets all panels from the root node with the given product group.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="productGroup">The product group.</param>
        /// <returns>All Networking panel interfaces.</returns>
        public static List<Node> GetAllPanelInterfaces(Node node, int productGroup)
        {
            var systemRuntimeContext = node.RuntimeContext;
            IModelHelper helper = systemRuntimeContext.Helper;

            int productGroupId = helper.GetAttributeId("ProductGroup");
            // Only direct children returned by the helper are checked; children lacking the
            // ProductGroup attribute are left out.
            return helper.GetChildren(node).Where(n => n.ProductInfo.Attributes.TryGet(productGroupId, out int group) && group == productGroup).ToList();
        }

        /// <summary>
        /// Determines whether [checks the technology is possible] [the specified panels], false if reuirement is not feasible and optimized network cannot be configured.
        /// </summary>
        /// <param name="panels">The panels.</param>
        /// <param name="maxDistance">The maximum distance.</param>
        /// <returns></returns>
        public static bool TechnologyIsPossible(List<Node> panels, int maxDistance)
        {
            // True when no panel's distance property exceeds the limit. A distance equal to the
            // maximum still passes, and an empty panel list returns true.
            return !panels.Any(node => node.PropertyBag.GetProperty<int>(FireModelDefinitions.DistanceNodeProperty) > maxDistance);
        }

        /// <summary>
        /// Gets all networking nodes.
        /// </summary>
        /// <param name="root">The node.</param>
        /// <returns>All Networking nodes starting from the root.</returns>
        public static List<Node> GetAllNetworkingNodes(Node root)
        {
            var systemRuntimeContext = root.RuntimeContext;
            IModelHelper helper = systemRuntimeContext.Helper;

            int mainNodeAttributeId = helper.GetAttributeId(FireModelDefinitions.NetworkingMainNodeAttribute);

            // Any child carrying the main node attribute is included, whatever its value, so
            // extensions with value 2 count as well.
            return helper.GetChildren(root).Where(n => n.ProductInfo.Attributes.ContainsInt(mainNodeAttributeId)).ToList();
        }

        /// <summary>
        /// Gets the root children.
        /// </summary>
        /// <param name="node">The root node.</param>
        /// <returns>Root children</returns>
        public static System.Collections.Generic.IEnumerable<Node> GetRootChildren(Node node)
        {
            var runtimeContext = node.RuntimeContext;

            int networkingMainNodeAttributeId =
                runtimeContext.Helper.GetAttributeId(FireModelDefinitions.NetworkingMainNodeAttribute);
            // Unlike GetAllNetworkingNodes, only children with the attribute value 1 are returned.
            // The sequence is lazy and re-evaluated on each enumeration.
            return runtimeContext.Helper.GetChildren(node)
                .Where(p => p.ProductInfo.Attributes.TryGet(networkingMainNodeAttributeId, out int value) && value == 1);
        }

        /// <summary>
        /// Determines whether [panel has ports] [the specified panel].
        /// </summary>
        /// <param name="panelPorts">The panel ports.</param>
        /// <returns>
        ///   <c>true</c> if [panel has ports] [the specified panel]; otherwise, <c>false</c>.
        /// </returns>
        public static bool PanelHasPorts(NetworkingPanelPorts panelPorts)
        {
            // Only port counts are checked; the distance fields play no part here.
            return panelPorts.CanPorts > 0 ||
                panelPorts.EthCopperPorts > 0 ||
                panelPorts.EthFocPorts > 0;
        }

        /// <summary>
        /// Determines whether the specified node is extension (of external devices).
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="networkingMainNodeAttributeId">The networking main node attribute id.</param>
        /// <returns>
        ///   <c>true</c> if the specified node is extension; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsExtension(Node node, int networkingMainNodeAttributeId)
        {
            // Extensions are marked by a value of 2 on the main node attribute, while root nodes
            // use 1.
            return node.ProductInfo.Attributes.TryGet(networkingMainNodeAttributeId, out int value) &&
                value == NetworkingHelper.NetworkingMainNodeExtensionValue;
        }
        #endregion
    }
}
