using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Class emulating the data shared between a distribution algorithm and its input providers.
    /// </summary>
    public class DistributionInput
    {
        /// <summary>
        /// Gets or sets the distribution algorithm input parameters.
        /// </summary>
        public IEnumerable<DistributionInputParameters> Parameters { get; set; }

        /// <summary>
        /// Gets or sets the distribution algorithm input devices.
        /// </summary>
        public IEnumerable<DistributionInputDevice> Devices { get; set; }

        /// <summary>
        /// Gets or sets the project name.
        /// </summary>
        public string ProjectName { get; set; }
    }

    /// <summary>
    /// Represents a distribution device to be distributed.
    /// </summary>
    public class DistributionInputDevice
    {
        /// <summary>
        /// Gets or sets the FireAlarm device category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the quantity of FireAlarm Devices.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        public int Quantity { get; set; }

        /// <summary>
        /// Gets or sets the name of the main product for FireAlarm devices.
        /// </summary>
        /// <value>
        /// The name of the main product.
        /// </value>
        public string PrimaryProduct { get; set; }

        /// <summary>
        /// Gets or sets the CTN of the main product for FireAlarm devices.
        /// </summary>
        /// <value>
        /// The ctn of the main product.
        /// </value>
        public string PrimaryProductCtn { get; set; }

        /// <summary>
        /// Gets or sets the name of the additional product for FireAlarm devices.
        /// </summary>
        /// <value>
        /// The name of the additional product.
        /// </value>
        public string SecondaryProduct { get; set; }

        /// <summary>
        /// Gets or sets the CTN of the additional product for FireAlarm devices.
        /// </summary>
        /// <value>
        /// The ctn of the additional product.
        /// </value>
        public string SecondaryProductCtn { get; set; }

        /// <summary>
        /// Gets or sets the name of the AUX power supply source for FireAlarm devices.
        /// </summary>
        /// <value>
        /// The name of the AUX power supply source.
        /// </value>
        public string AuxPowerSource { get; set; }

        /// <summary>
        /// Gets or sets the name of the remote indicator for FireAlarm devices
        /// </summary>
        /// <value>
        /// The remote indicator.
        /// </value>
        public string RemoteIndicator { get; set; }

        /// <summary>
        /// Gets or sets the CTN of the remote indicator for FireAlarm devices.
        /// </summary>
        /// <value>
        /// The remote indicator CTN.
        /// </value>
        public string RemoteIndicatorCtn { get; set; }

        /// <summary>
        /// Gets or sets the name of the geometry
        /// </summary>
        /// <value>
        /// The given name.
        /// </value>
        public string GivenName { get; set; }

        /// <summary>
        /// Gets or sets the ID of the parent entity (space or device).
        /// </summary>
        /// <value>
        /// The parent identifier.
        /// </value>
        public Guid ParentId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the project entity.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public Guid Id { get; set; }
    }

    /// <summary>
    /// Represents project parameters needed by the distribution algorithm.
    /// </summary>
    public class DistributionInputParameters
    {
        /// <summary>
        /// Gets or sets the minimum number of physical panel construction type loops.
        /// </summary>
        /// <value>
        /// The minimum number of loops.
        /// </value>
        public int MinimumNumberLoops { get; set; }

        /// <summary>
        /// Gets or sets the minimum number of panels.
        /// </summary>
        /// <value>
        /// The minimum number of panels.
        /// </value>
        public int MinimumNumberPanels { get; set; }

        /// <summary>
        /// Gets or sets the minimum loop length
        /// </summary>
        /// <value>
        /// The length of the minimum loop.
        /// </value>
        public int MinimumLoopLength { get; set; }

        /// <summary>
        /// Gets or sets the loops buffer percentage.
        /// </summary>
        /// <value>
        /// The loop buffer.
        /// </value>
        public int LoopBuffer { get; set; }

        /// <summary>
        /// Gets or sets the name of the project country.
        /// </summary>
        /// <value>
        /// The project country.
        /// </value>
        public string ProjectCountry { get; set; }

        /// <summary>
        /// Gets or sets the installation type.
        /// </summary>
        /// <value>
        /// The installation type.
        /// </value>
        public string InstallationType { get; set; }
    }

    /// <summary>
    /// Class emulating the data shared between a distribution IFC import method and the IFC classification.
    /// </summary>
    public class DistributionIfcInputDevice
    {
        /// <summary>
        /// Gets or sets the quantity of FireAlarm Devices.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        public int Quantity { get; set; }

        /// <summary>
        /// Gets or sets the CTN of the main product for FireAlarm devices.
        /// </summary>
        /// <value>
        /// The ctn of the main product.
        /// </value>
        public string PrimaryProductCtn { get; set; }

        /// <summary>
        /// Gets or sets the name of the geometry
        /// </summary>
        /// <value>
        /// The given name.
        /// </value>
        public string GivenName { get; set; }

        /// <summary>
        /// Gets or sets the ID of the parent entity (space or device).
        /// </summary>
        /// <value>
        /// The parent identifier.
        /// </value>
        public Guid ParentId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the project entity.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public Guid Id { get; set; }
    }
}
