using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.MessageBroker.Contracts.Commands.Events;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Factories
{
    /// <summary>
    /// Factory for the <see cref="EventSpecification" /> object.
    /// </summary>
    public static class EventSpecificationFactory
    {
        /// <summary>
        /// Create a event specification object.
        /// </summary>
        /// <param name="eventGuid">The event guid.</param>
        /// <param name="eventTypeId">The type Id of the event.</param>
        /// <param name="text">The message text of the event.</param>
        /// <param name="externId">The external Id of the event, this could be from the common meta data.</param>
        /// <param name="domainId">The domain Id of the event, this could be AC, AMS or other external domains. Default is AMS.</param>
        /// <param name="creationTime">The creation time of the event, this could be from the common meta data.</param>
        /// <param name="deviceId">The device Id of the event.</param>
        /// <param name="deviceName">The device name of the event.</param>
        /// <param name="deviceDivisionId">The device division Id of the event.</param>
        /// <param name="personId">The person Id of the event.</param>
        /// <param name="personFirstName">The person first name of the event.</param>
        /// <param name="personLastName">The person last name of the event.</param>
        /// <param name="personNo">The person number of the event.</param>
        /// <param name="personDivisionId">The person division Id of the event.</param>
        /// <param name="credentialId">The credential Id of the event.</param>
        /// <param name="credentialNo">The credential number of the event.</param>
        /// <param name="credentialDivisionId">The credential division Id of the event.</param>
        /// <param name="areaId">The area Id of the event.</param>
        /// <param name="areaName">The area name of the event.</param>
        /// <param name="areaDivisionId">The area division Id of the event.</param>
        /// <param name="userName">The user name of the event.</param>
        /// <param name="workstationName">The workstation name of the event.</param>
        /// <param name="properties">The properties of the event.</param>
        /// <param name="ignorePersist">Whether the event shall be ignored or persisted.</param>
        /// <returns>The event specification object.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the event type Id is null.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the domain Id is null.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the text is null.</exception>
        public static EventSpecification CreateEventSpecification(
            Guid eventGuid,
            string eventTypeId,
            string text,
            string externId = null,
            string domainId = "AMS",
            DateTimeOffset? creationTime = null,
            string deviceId = null,
            string deviceName = null,
            string deviceDivisionId = null,
            string personId = null,
            string personFirstName = null,
            string personLastName = null,
            string personNo = null,
            string personDivisionId = null,
            string credentialId = null,
            string credentialNo = null,
            string credentialDivisionId = null,
            string areaId = null,
            string areaName = null,
            string areaDivisionId = null,
            string userName = null,
            string workstationName = null,
            IDictionary<string, string> properties = null,
            bool ignorePersist = false)
        {
            // Checks run in this order, so when several arguments are missing the exception names
            // eventTypeId first, then domainId, then text.
            if (string.IsNullOrEmpty(eventTypeId))
            {
                throw new ArgumentNullException(nameof(eventTypeId));
            }

            // An explicitly passed null or empty string overrides the "AMS" default and is
            // rejected here rather than replaced by the default.
            if (string.IsNullOrEmpty(domainId))
            {
                throw new ArgumentNullException(nameof(domainId));
            }

            // Text is required even though every device, person, credential and area field may
            // stay null.
            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentNullException(nameof(text));
            }

            // An empty extern id is treated like a missing one, so every event leaves with a fresh
            // random id; two calls without one never share it.
            if (string.IsNullOrEmpty(externId))
            {
                externId = Guid.NewGuid().ToString();
            }

            // A missing creation time becomes the moment of this call in UTC. Properties are
            // copied into a new dictionary, so later changes to the caller's dictionary do not
            // reach the event; null stays null rather than becoming empty.
            return new EventSpecification
            {
                EventGuid = eventGuid,
                ExternId = externId,
                EventTypeId = eventTypeId,
                DomainId = domainId,
                CreationTime = creationTime ?? DateTimeOffset.UtcNow,
                Text = text,
                DeviceId = deviceId,
                DeviceName = deviceName,
                DeviceDivisionId = deviceDivisionId,
                PersonId = personId,
                PersonLastName = personLastName,
                PersonFirstName = personFirstName,
                PersonNo = personNo,
                PersonDivisionId = personDivisionId,
                CredentialId = credentialId,
                CredentialNo = credentialNo,
                CredentialDivisionId = credentialDivisionId,
                AreaId = areaId,
                AreaName = areaName,
                AreaDivisionId = areaDivisionId,
                UserName = userName,
                WorkstationName = workstationName,
                Properties = properties == null ? null : new Dictionary<string, string>(properties),
                IgnorePersist = ignorePersist,
            };
        }
    }
}
