namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System.Collections.Generic;
    using Ixdalin.ST.SystemsDesigner.Common.Model;

    /// <summary>
    /// The Networking config which is taken into account for plugin data on checkout
    /// </summary>
    internal class NetworkingConfiguration
    {
        #region Properties

        /// <summary>
        /// Gets or sets the technology.
        /// </summary>
        /// <value>
        /// The technology.
        /// </value>
        public NetworkingTechnology Technology { get; set; }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        public NetworkingMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public List<NetworkingDevice> Items { get; set; }

        /// <summary>
        /// Gets or sets the list of extension technologies and their respective nodes.
        /// </summary>
        /// <value>
        /// The extension technologies.
        /// </value>
        public Dictionary<Node, NetworkingTechnology> ExtensionTechnologies { get; set; }
        #endregion
    }
}
