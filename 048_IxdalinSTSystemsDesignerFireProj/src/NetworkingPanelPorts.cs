namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Networking panel ports
    /// </summary>
    public struct NetworkingPanelPorts
    {
        /// <summary>
        /// Gets or sets the CAN.
        /// </summary>
        /// <value>
        /// The can.
        /// </value>
        public int CanPorts { get; set; }

        /// <summary>
        /// Gets or sets the length of the can.
        /// </summary>
        /// <value>
        /// The length of the can.
        /// </value>
        public int CanDistance { get; set; }

        /// <summary>
        /// Gets or sets the ethernet copper ports.
        /// </summary>
        /// <value>
        /// The ethernet copper ports.
        /// </value>
        public int EthCopperPorts { get; set; }

        /// <summary>
        /// Gets or sets the length of the ethernet copper.
        /// </summary>
        /// <value>
        /// The length of the ethernet copper.
        /// </value>
        public int EthCopperDistance { get; set; }

        /// <summary>
        /// Gets or sets the ethernet foc ports.
        /// </summary>
        /// <value>
        /// The ethernet foc ports.
        /// </value>
        public int EthFocPorts { get; set; }

        /// <summary>
        /// Gets or sets the length of the ethernet foc.
        /// </summary>
        /// <value>
        /// The length of the ethernet foc.
        /// </value>
        public int EthFocDistance { get; set; }
    }
}
