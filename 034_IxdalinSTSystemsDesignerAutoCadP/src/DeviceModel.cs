using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Represents a System Device
    /// </summary>
    public class DeviceModel
    {
        /// <summary>
        /// Gets or sets System Product
        /// </summary>
        public SsdProduct SsdProduct { get; set; }

        /// <summary>
        /// Gets or sets Instance quantity
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// Gets or sets Loop number
        /// </summary>
        public int? Loop { get; set; }

        /// <summary>
        /// Gets or sets Panel number
        /// </summary>
        public int? Panel { get; set; }

        /// <summary>
        /// Gets or sets the Element number
        /// </summary>
        public int? Element { get; set; }

        /// <summary>
        /// Gets or sets Device Type
        /// </summary>
        public DeviceParentType DeviceParentType { get; set; }

        /// <summary>
        /// Gets or sets the type of parent's device
        /// </summary>
        public SummaryItemType ParentDeviceType { get; set; }

        /// <summary>
        /// Gets or sets the system unique identifier
        /// </summary>
        public string Identifier { get; set; }
        
        /// <summary>
        /// Gets or sets Object associated in the Autocad Session
        /// </summary>
        public List<BlockModel> BlockModel { get; set; }

        /// <summary>
        /// Gets or sets Internal Id
        /// </summary>
        public string Id { set; get; }
    }
}
