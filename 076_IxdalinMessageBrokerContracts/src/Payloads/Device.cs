/*
 * Immutable description of one device within a domain, linked to a device type and optionally to a
 * parent device and a parent area. The constructor checks the four identifying strings in the
 * order id, name, domainId, deviceTypeId and throws on the first that is null or empty, then
 * replaces null collections with empty ones so Capabilities, Tags and Properties are never null
 * after construction.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    public class Device
    {
        public Device(string id, string domainId, string name,
                       string description,
                       string deviceTypeId,
                       string parentDeviceId,
                       string parentAreaId,
                       IEnumerable<string> capabilities,
                       IEnumerable<string> tags,
                       IDictionary<string, string> properties)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id));
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (string.IsNullOrEmpty(domainId))
            {
                throw new ArgumentNullException("domainId");
            }

            if (string.IsNullOrEmpty(deviceTypeId))
            {
                throw new ArgumentNullException("deviceTypeId");
            }

            this.Id = id;
            this.DomainId = domainId;
            this.Name = name;
            this.Description = description;
            this.DeviceTypeId = deviceTypeId;
            this.ParentDeviceId = parentDeviceId;
            this.ParentAreaId = parentAreaId;
            // The given sequences and dictionary are kept by reference, not copied, so a caller
            // that later mutates them changes what this device exposes too.
            this.Tags = tags ?? new List<string>();
            this.Capabilities = capabilities ?? new List<string> ();
            this.Properties = properties ?? new Dictionary<string, string>();
        }

        [System.ComponentModel.DataAnnotations.Required]
        public string Id { get; }

        /// <summary>
        /// MaxLength(8) is checked only by a DataAnnotations validator; the constructor accepts a
        /// longer domain id.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.MaxLength (8)]
        public string DomainId { get; }

        [System.ComponentModel.DataAnnotations.Required]
        public string Name { get; }

        public string Description { get; }

        public string ParentDeviceId { get; }

        public string ParentAreaId { get; }

        [System.ComponentModel.DataAnnotations.Required]
        public string DeviceTypeId { get; }

        public IEnumerable<string> Capabilities { get; }

        public IEnumerable<string> Tags { get; }

        public IDictionary<string, string> Properties { get; }
    }
}
