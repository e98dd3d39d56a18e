namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Represents an area/area.
    /// </summary>
    public class Area
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Area"/> class.
        /// </summary>
        /// <param name="id">A very specific and unique area identifier.</param>
        /// <param name="domainId">The domain id.</param>
        /// <param name="name">The name of the area.</param>
        /// <param name="description">Optional: some descriptive text about this area.</param>
        /// <param name="areaTypeId">The area type id.</param>
        /// <param name="parentAreaId">The parent area id.</param>
        /// <param name="parentDeviceId">The parent device id.</param>
        /// <param name="deviceIds">The deviceIds.</param>
        /// <param name="capabilities">The capabilities.</param>
        /// <param name="tags">Optional: metadata specific for this 'area'. These entries are of simple form and may only contain strings.</param>
        /// <param name="properties">Optional: metadata specific for this 'area'. These entries are a bit more complex and may contain strings or other primitive datatypes.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when id is null or whitespace as well as name and domainId must be non-null.
        /// </exception>
        public Area(
            string id,
            string domainId,
            string name,
            string description,
            string areaTypeId,
            string parentAreaId,
            string parentDeviceId,
            IEnumerable<string> deviceIds,
            IEnumerable<string> capabilities,
            IEnumerable<string> tags,
            IDictionary<string, string> properties)
        {
            // Id, name, domainId and areaTypeId must be non-empty; null and empty both throw
            // ArgumentNullException.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id));
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            // Only emptiness is checked; MaxLength(8) on DomainId is not enforced here.
            if (string.IsNullOrEmpty(domainId))
            {
                throw new ArgumentNullException(nameof(domainId));
            }
            if (string.IsNullOrEmpty(areaTypeId))
            {
                throw new ArgumentNullException(nameof(areaTypeId));
            }

            this.Id = id;
            this.DomainId = domainId;
            this.Name = name;
            this.Description = description;
            this.AreaTypeId = areaTypeId;
            this.ParentAreaId = parentAreaId;
            this.ParentDeviceId = parentDeviceId;
            // Null collections become empty ones. Non-null inputs are stored as passed, not
            // copied, so the caller still shares them.
            this.Tags = tags ?? new List<string>();
            this.DeviceIds = deviceIds ?? new List<string>();
            this.Capabilities = capabilities ?? new List<string>();
            this.Properties = properties ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets a very specific and unique area identifier.
        /// </summary>
        /// <value>
        /// A very specific and unique area identifier.
        /// </value>
        [Required]
        public string Id { get; }

        /// <summary>
        /// Gets the domain identifier.
        /// </summary>
        /// <value>The domain identifier.</value>
        [Required]
        [MaxLength(8)]
        public string DomainId { get; }

        /// <summary>
        /// Gets the name of the area.
        /// </summary>
        /// <value>The name of the area.</value>
        [Required]
        public string Name { get; }

        /// <summary>
        /// Gets some descriptive text about this area.
        /// </summary>
        /// <value>Some descriptive text about this area.</value>
        public string Description { get; }

        /// <summary>
        /// Gets the parent area identifier.
        /// </summary>
        /// <value>The parent area identifier.</value>
        public string ParentAreaId { get; }

        /// <summary>
        /// Gets the parent device identifier.
        /// </summary>
        /// <value>The parent device identifier.</value>
        public string ParentDeviceId { get; }

        /// <summary>
        /// Gets the area type identifier.
        /// </summary>
        /// <value>The area type identifier.</value>
        [Required]
        public string AreaTypeId { get; }

        /// <summary>
        /// Gets the identifiers of the devices of this area.
        /// </summary>
        /// <value>The device identifiers.</value>
        public IEnumerable<string> DeviceIds { get; }

        /// <summary>
        /// Gets one or more specific strings which are able to completely describe the are.
        /// </summary>
        /// <value>the categories.</value>
        public IEnumerable<string> Capabilities { get; }

        /// <summary>
        /// Gets the tags.
        /// </summary>
        /// <value>The tags.</value>
        public IEnumerable<string> Tags { get; }

        /// <summary>
        /// Gets the custom properties of this area.
        /// </summary>
        /// <value>The custom properties.</value>
        public IDictionary<string, string> Properties { get; }
    }
}
