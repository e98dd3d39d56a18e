/*
 * Description of a state type in a domain, holding the StateValueType entries that make up its
 * possible values together with tags, free properties and categories. The constructor checks id,
 * name and domainId for null or empty in that order, then enforces the 32- and 8-character limits,
 * and gives each collection it sets a non-null value.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// Describes a state type.
	/// </summary>
	public class StateType
    {
        public StateType(string id, string domainId, string name,
                      string description,
                      IEnumerable<StateValueType> stateValueTypes,
                      IEnumerable<string> tags,
                      IDictionary<string, string> properties,
                      IEnumerable<string> categories)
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

            // For example, a 9-character domain id with a valid id passes the null checks and then
            // fails here with ArgumentException naming domainId.
            if (id.Length > 32)
            {
                throw new ArgumentException("The identifier is limited to 32 characters only.", nameof(id));
            }

            if (domainId.Length > 8)
            {
                throw new ArgumentException("The domain identifier is limited to 8 characters only.", nameof(domainId));
            }

            this.Id = id;
            this.Name = name;
            this.Description = description;
            this.DomainId = domainId;
            this.Tags = tags?.ToList() ?? new List<string>();
            this.Properties = properties ?? new Dictionary<string, string>();
            Categories = categories?.ToList() ?? new List<string>();
            // Each StateValueType is kept as the same instance in a new list; nothing checks that
            // its StateTypeId matches this Id.
            StateValueTypes = stateValueTypes?.ToList() ?? new List<StateValueType>();
        }

        /// <summary>
        /// Id has a public setter, so it can be changed after construction without the length check
        /// the constructor applies.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.MaxLength(32)]
        public string Id { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.MaxLength(8)]
        public string DomainId { get; }

        [System.ComponentModel.DataAnnotations.Required]
        public string Name { get; }

        public string Description { get; }

        [System.ComponentModel.DataAnnotations.Required]
        public string AreaFamily { get; }

        public IList<string> EventTypeIds { get; }

        public IList<string> StateTypeIds { get; }

        public IList<string> CommandTypeIds { get; }

        public IList<string> Categories { get; }

        public IList<string> Tags { get; }

        public IDictionary<string, string> Properties { get; }

        public IList<StateValueType> StateValueTypes { get; }
    }
}
