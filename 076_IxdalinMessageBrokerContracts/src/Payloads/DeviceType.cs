/*
 * Description of a device type: its domain, its family, and the ids of the event, state and
 * command types it supports, plus categories, tags and free properties. The constructor requires
 * id, name, domainId and deviceFamily to be non-empty, checked in that order, and turns every
 * optional collection into a non-null value.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// Describes a device type.
	/// </summary>
	public class DeviceType
    {
        public DeviceType(string id, string domainId, string name,
                      string description,
                      string deviceFamily,
                      IEnumerable<string> tags,
                      IDictionary<string, string> properties,
                      IEnumerable<string> categories,
                      IEnumerable<string> eventTypeIds,
                      IEnumerable<string> stateTypeIds,
                      IEnumerable<string> commandTypeIds)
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

            if (string.IsNullOrEmpty(deviceFamily))
            {
                throw new ArgumentNullException(nameof(deviceFamily));
            }

            this.Id = id;
            this.Name = name;
            this.Description = description;
            this.DomainId = domainId;
            this.DeviceFamily = deviceFamily;
            // ToList copies each sequence into a new list, so later changes to the caller's source
            // do not reach this object, and a lazy sequence is evaluated once here.
            this.Tags = tags?.ToList() ?? new List<string>();
            // Properties, unlike the lists, keeps the caller's dictionary instance.
            this.Properties = properties ?? new Dictionary<string, string>();
            this.EventTypeIds = eventTypeIds?.ToList() ?? new List<string>();
            this.StateTypeIds = stateTypeIds?.ToList() ?? new List<string>();
            this.CommandTypeIds = commandTypeIds?.ToList() ?? new List<string>();
            Categories = categories?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// Id alone has a public setter, so it can change after construction; the MaxLength limits
        /// here and on DomainId are not checked by the constructor.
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
		public string DeviceFamily { get; }

		public IList<string> EventTypeIds { get; }

        public IList<string> StateTypeIds { get; }

        public IList<string> CommandTypeIds { get; }

        public IList<string> Categories { get; }

        public IList<string> Tags { get; }

        public IDictionary<string, string> Properties { get; }
    }
}
