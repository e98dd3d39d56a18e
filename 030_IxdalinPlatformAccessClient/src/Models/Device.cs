using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// An Access Control device.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Initializes a new instance of the Device class.
        /// </summary>
        public Device()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Device class.
        /// </summary>
        /// <param name="id">Device Id.</param>
        /// <param name="name">Device name.</param>
        /// <param name="description">Device description.</param>
        /// <param name="deviceTypeId">Device type Id.</param>
        /// <param name="parentId">Id of the parent device.</param>
        /// <param name="capabilities">Capability keys of the device.</param>
        public Device(string id = default(string), string name = default(string), string description = default(string), string deviceTypeId = default(string), string parentId = default(string), IList<string> capabilities = default(IList<string>))
        {
            Id = id;
            Name = name;
            Description = description;
            DeviceTypeId = deviceTypeId;
            ParentId = parentId;
            Capabilities = capabilities;
        }

        /// <summary>
        /// Gets or sets device Id.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets device name.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets device description.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets device type Id.
        /// </summary>
        [JsonProperty(PropertyName = "deviceTypeId")]
        public string DeviceTypeId { get; set; }

        /// <summary>
        /// Gets or sets id of the parent device.
        /// </summary>
        [JsonProperty(PropertyName = "parentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets capability keys of the device.
        /// </summary>
        [JsonProperty(PropertyName = "capabilities")]
        public IList<string> Capabilities { get; set; }
    }
}
