namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    /// <summary>
    /// Represents a kind of area / area.
    /// </summary>
    public class AreaType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AreaType"/> class.
        /// </summary>
        /// <param name="id">A very specific and unique identifier. Limited to 32 characters.</param>
        /// <param name="domainId">The domain identifier.</param>
        /// <param name="name">The name of the area type.</param>
        /// <param name="description">Optional: an human readable description of this type.</param>
        /// <param name="areaFamily">The area family.</param>
        /// <param name="tags">Optional: metadata specific for this 'type'. These entries a of simple form and may only contain strings.</param>
        /// <param name="properties">Optional: metadata specific for this 'type'. These entries are a bit more complex and may contain strings and other primitive datatypes.</param>
        /// <param name="categories">A list of predefined categories defined in AmsCategories e.g. (Area, Area.Uls). </param>
        /// <param name="eventTypeIds">A list of event type ids which can be related to this area type.</param>
        /// <param name="stateTypeIds">A list of state type ids which can be related to this area type.</param>
        /// <param name="commandTypeIds">A list of command type ids which can be related to this area type.</param>
        /// <exception cref="ArgumentNullException">Thrown when id is null or whitespace as well as name and domainId must be non-null.</exception>
        /// <exception cref="ArgumentException">Thrown when id hasMore than 32 characters only or domainId is limited to 8 characters only.</exception>
        public AreaType(string id, string domainId, string name, string description, string areaFamily, IEnumerable<string> tags, IDictionary<string, string> properties, IEnumerable<string> categories, IEnumerable<string> eventTypeIds, IEnumerable<string> stateTypeIds, IEnumerable<string> commandTypeIds)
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
                throw new ArgumentNullException(nameof(domainId));
            }

            if (string.IsNullOrEmpty(areaFamily))
            {
                throw new ArgumentNullException(nameof(areaFamily));
            }

            // The length checks run after the empty checks, so id is known to be non-null here; 33
            // characters throws and 32 passes.
            if (id.Length > 32)
            {
                throw new ArgumentException("The identifier is limited to 32 characters only.", nameof(id));
            }

            // Matches MaxLength(8) on DomainId; 9 characters throws.
            if (domainId.Length > 8)
            {
                throw new ArgumentException("The domain identifier is limited to 8 characters only.", nameof(domainId));
            }

            this.Id = id;
            this.Name = name;
            this.Description = description;
            this.DomainId = domainId;
            this.AreaFamily = areaFamily;
            // ToList copies each input, so later changes to the caller's sequence do not reach
            // this object.
            this.Tags = tags?.ToList() ?? new List<string>();
            // Properties is not copied, only defaulted when null.
            this.Properties = properties ?? new Dictionary<string, string>();
            this.EventTypeIds = eventTypeIds?.ToList() ?? new List<string>();
            this.StateTypeIds = stateTypeIds?.ToList() ?? new List<string>();
            this.CommandTypeIds = commandTypeIds?.ToList() ?? new List<string>();
            this.Categories = categories?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// Gets or sets a very specific and unique identifier. Limited to 32 characters.
        /// </summary>
        /// <value>A very specific and unique identifier. Limited to 32 characters.</value>
        [Required]
        [MaxLength(32)]
        public string Id { get; set; }

        /// <summary>
        /// Gets the domain identifier.
        /// </summary>
        /// <value>The domain identifier.</value>
        [Required]
        [MaxLength(8)]
        public string DomainId { get; }

        /// <summary>
        /// Gets the name of the area type.
        /// </summary>
        /// <value>The name of the area type.</value>
        [Required]
        public string Name { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; }

        /// <summary>
        /// Gets the area family.
        /// </summary>
        /// <value>The area family.</value>
        [Required]
        public string AreaFamily { get; }

        /// <summary>
        /// Gets A list of event type ids which can be related to this area type.
        /// </summary>
        /// <value>A list of event type ids which can be related to this area type.</value>
        public IList<string> EventTypeIds { get; }

        /// <summary>
        /// Gets the state type ids.
        /// </summary>
        /// <value>A list of state type ids which can be related to this area type.</value>
        public IList<string> StateTypeIds { get; }

        /// <summary>
        /// Gets A list of command type ids which can be related to this area type.
        /// </summary>
        /// <value>A list of command type ids which can be related to this area type.</value>
        public IList<string> CommandTypeIds { get; }

        /// <summary>
        /// Gets A list of categories names.
        /// </summary>
        /// <value>A list of categories.</value>
        public IList<string> Categories { get; }

        /// <summary>
        /// Gets the tags.
        /// </summary>
        /// <value>The tags.</value>
        public IList<string> Tags { get; }

        /// <summary>
        /// Gets the custom properties of this area type.
        /// </summary>
        /// <value>The properties.</value>
        public IDictionary<string, string> Properties { get; }
    }
}
