using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Represents a System Device
    /// </summary>
    public class DeviceModel
    {
        public DeviceModel()
        {
            Properties = new Dictionary<object, object>();
        }

        /// <summary>
        /// Creates the device of a drawing block: its handle, the product id of its attributes and
        /// its attribute values keyed by tag.
        /// </summary>
        public DeviceModel(long deviceId, int productId, Dictionary<object, object> properties)
        {
            DeviceId = deviceId;
            ProductId = productId;
            Properties = properties;
        }

        /// <summary>
        /// Gets the handle of the block reference in the drawing
        /// </summary>
        public long DeviceId { get; }

        /// <summary>
        /// Gets the Systems Designer product id
        /// </summary>
        public int ProductId { get; }

        /// <summary>
        /// Gets or sets the block name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the product name
        /// </summary>
        public string Product { get; set; }

        /// <summary>
        /// Gets or sets the parent (panel or loop) name and type
        /// </summary>
        public string ParentName { get; set; }

        public DeviceParentType ParentType { get; set; }

        /// <summary>
        /// Gets or sets the grandparent (panel above a loop) name and type
        /// </summary>
        public string GrandParentName { get; set; }

        public DeviceParentType GrandParentType { get; set; }

        /// <summary>
        /// Gets the block attribute values keyed by tag
        /// </summary>
        public Dictionary<object, object> Properties { get; }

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
