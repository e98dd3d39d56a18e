/*
 * Immutable description of one possible value of a state type, linked back to it by StateTypeId.
 * The constructor requires id, stateTypeId and name to be non-empty, checked in that order,
 * applies no length limits, and replaces null collections with empty ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// Describes a state value type.
	/// </summary>
	public class StateValueType
    {
        public StateValueType(string id, string stateTypeId, string name,
                      string description,
                      IEnumerable<string> tags,
                      IDictionary<string, string> properties,
                      IEnumerable<string> categories)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id));
            }

            if (string.IsNullOrEmpty(stateTypeId))
            {
                throw new ArgumentNullException(nameof(stateTypeId));
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            this.Id = id;
            this.StateTypeId = stateTypeId;
            this.Name = name;
            this.Description = description;
            // Tags and categories are copied into new lists; Properties keeps the caller's
            // dictionary.
            this.Tags = tags?.ToList() ?? new List<string>(); ;
            this.Properties = properties ?? new Dictionary<string, string>();
            Categories = categories?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// No DataAnnotations attributes here, so the constructor's checks are the only rules
        /// applied to these values.
        /// </summary>
        public string Id { get; }

        public string StateTypeId { get; }

        public string Name { get; }

        public string Description { get; }

        public IList<string> Tags { get; }

        public IDictionary<string, string> Properties { get; }

        public IList<string> Categories { get; }
    }
}
