namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    using global::Ixdalin.MessageBroker.Contracts.RequestResponse.Commands;

    /// <summary>
    /// Describes one kind of command a domain offers. The id must be 1 to 64 characters and the
    /// domainId 1 to 8. The collections are copied, and a null one becomes empty.
    /// </summary>
    public class CommandType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandType"/> class.
        /// </summary>
        /// <param name="id">A very specific and unique identifier. Limited to 64 characters.</param>
        /// <param name="domainId">The domain identifier.</param>
        /// <param name="name">The name of the command type.</param>
        /// <param name="description">Optional: an human readable description of this type.</param>
        /// <param name="tags">Optional: metadata specific for this type. These entries a of simple form and may only contain strings.</param>
        /// <param name="properties">Optional: metadata specific for this type. These entries are a bit more complex and may contain strings and other primitive datatypes.</param>
        /// <param name="categories">Optional: enum like list of built in module<see cref="AmsCategories"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown when id is null or whitespace as well as name and domainId must be non-null.</exception>
        /// <exception cref="ArgumentException">Thrown when id hasMore than 64 characters only or domainId is limited to 8 characters only.</exception>
        public CommandType(
            string id,
            string domainId,
            string name,
            string description = null,
            IEnumerable<string> tags = null,
            IDictionary<string, string> properties = null,
            IEnumerable<string> categories = null)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id));
            }

            if (string.IsNullOrEmpty(domainId))
            {
                throw new ArgumentNullException(nameof(domainId));
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            // 65 characters throws; this matches the MaxLength(64) on Id.
            if (id.Length > 64)
            {
                throw new ArgumentException("The identifier is limited to 64 characters only.", nameof(id));
            }

            if (domainId.Length > 8)
            {
                throw new ArgumentException("The domain identifier is limited to 8 characters only.", nameof(domainId));
            }

            this.Id = id;
            this.DomainId = domainId;
            this.Name = name;
            this.Description = description;
            // ToList copies each input, so later changes to the caller's sequence do not reach
            // this object; Properties is kept by reference.
            this.Tags = tags?.ToList() ?? new List<string>();
            this.Properties = properties ?? new Dictionary<string, string>();
            this.Categories = categories?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// Gets a very specific and unique identifier. Limited to 64 characters.
        /// </summary>
        /// <value>A very specific and unique identifier. Limited to 64 characters.</value>
        [Required]
        [MaxLength(64)]
        public string Id { get; }

        /// <summary>
        /// Gets the domain identifier.
        /// </summary>
        /// <value>The domain identifier.</value>
        [Required]
        [MaxLength(8)]
        public string DomainId { get; }

        /// <summary>
        /// Gets the name of the command type.
        /// </summary>
        /// <value>The name of the command type.</value>
        [Required]
        public string Name { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; }

        /// <summary>
        /// Gets the tags.
        /// </summary>
        /// <value>The tags.</value>
        public IList<string> Tags { get; }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>The properties.</value>
        public IDictionary<string, string> Properties { get; }

        /// <summary>
        /// Gets term Categories.
        /// </summary>
        /// <value>The categories.</value>
        public IList<string> Categories { get; }
    }
}
