/*
 * Immutable description of an event type in a domain, with an optional description, tags, free
 * properties and categories. Unlike DeviceType, its constructor enforces the MaxLength limits
 * itself, so an over-long id or domain id fails at construction rather than at validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    /// <summary>
    /// Describes an event type.
    /// </summary>
    public class EventType
    {
        public EventType(string id, string domainId, string name,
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

            // Length checks run only after the null and empty checks, so a null id gets
            // ArgumentNullException, while a 33-character id gets ArgumentException naming id.
            if (id.Length > 32)
            {
                throw new ArgumentException("The identifier is limited to 32 characters only.", nameof(id));
            }

            if (domainId.Length > 8)
            {
                throw new ArgumentException("The domain identifier is limited to 8 characters only.", nameof(domainId));
            }

            this.Id = id;
            this.DomainId = domainId;
            this.Name = name;
            this.Description = description;
            // Optional sequences are copied into new lists and nulls become empty lists;
            // Properties keeps the caller's dictionary or a new empty one.
            Tags = tags?.ToList() ?? new List<string>();
            Properties = properties ?? new Dictionary<string, string>();
            Categories = categories?.ToList() ?? new List<string>();
        }

        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.MaxLength(32)]
        public string Id { get; }

        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.MaxLength(8)]
        public string DomainId { get; }

        [System.ComponentModel.DataAnnotations.Required]
        public string Name { get; }

        public string Description { get; }

        public IList<string> Tags { get; }

        public IDictionary<string, string> Properties { get; }

        public IList<string> Categories { get; }
    }
}
