namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Event arguments for an AMS event.
    /// </summary>
    public class AmsEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AmsEvent"/> class.
        /// </summary>
        /// <param name="eventGuid">A very specific and unique event identifier.</param>
        /// <param name="domainId">The domain id.</param>
        /// <param name="eventTypeId">The event type id.</param>
        /// <param name="creationTime">The time this event occured.</param>
        /// <param name="logTime">The time this event was logged.</param>
        /// <param name="text">The human readable text of this event.</param>
        /// <param name="deviceId">The id of the device producing this event.</param>
        /// <param name="deviceName">The name of the device producing this event.</param>
        /// <param name="deviceDivisionId">The id of the division the device is located in.</param>
        /// <param name="personId">The id of the person related to this event.</param>
        /// <param name="personFirstName">First name of the person.</param>
        /// <param name="personLastName">Last name of the person.</param>
        /// <param name="personNo">The person number.</param>
        /// <param name="personDivisionId">The division id of the division the person belongs to.</param>
        /// <param name="credentialId">The id of the credential card involved.</param>
        /// <param name="credentialNo">The external number of the credential.</param>
        /// <param name="credentialDivisionId">The division id of the credential.</param>
        /// <param name="areaId">The id of the area involved.</param>
        /// <param name="areaName">The name of the area involved.</param>
        /// <param name="areaDivisionId">The id of the area division.</param>
        /// <param name="userName">The name of the user which triggered the event (if any).</param>
        /// <param name="workstationName">The name of the workstation which triggered the event (if any).</param>
        /// <param name="properties">Further event details as a dictionary.</param>
        public AmsEvent(
            Guid eventGuid,
            string domainId,
            string eventTypeId,
            DateTimeOffset creationTime,
            DateTimeOffset logTime,
            string text,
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
            IDictionary<string, string> properties = null)
        {
            // Guid.Empty is refused because each event needs a unique identifier.
            if (eventGuid.Equals(Guid.Empty))
            {
                throw new ArgumentException("The given event identifier is not valid/unique", nameof(eventGuid));
            }

            // Null and empty are both refused, yet both raise ArgumentNullException.
            if (string.IsNullOrEmpty(domainId))
            {
                throw new ArgumentNullException(nameof(domainId));
            }

            if (string.IsNullOrEmpty(eventTypeId))
            {
                throw new ArgumentNullException(nameof(eventTypeId));
            }

            // Text is required, while every device, person, credential and area field may stay
            // null.
            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentNullException(nameof(text));
            }

            this.EventGuid = eventGuid;
            this.DomainId = domainId;
            this.EventTypeId = eventTypeId;
            this.CreationTime = creationTime;
            this.LogTime = logTime;
            this.DeviceId = deviceId;
            this.DeviceName = deviceName;
            this.DeviceDivisionId = deviceDivisionId;
            this.PersonId = personId;
            this.PersonLastName = personLastName;
            this.PersonFirstName = personFirstName;
            this.PersonNo = personNo;
            this.PersonDivisionId = personDivisionId;
            this.CredentialId = credentialId;
            this.CredentialNo = credentialNo;
            this.CredentialDivisionId = credentialDivisionId;
            this.AreaId = areaId;
            this.AreaName = areaName;
            this.AreaDivisionId = areaDivisionId;
            this.UserName = userName;
            this.WorkstationName = workstationName;
            this.Text = text;
            // A null properties argument becomes an empty dictionary, so Properties is never null.
            this.Properties = properties ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets the event GUID.
        /// </summary>
        /// <value>The event GUID.</value>
        public Guid EventGuid { get; }

        /// <summary>
        /// Gets the domain id.
        /// </summary>
        /// <value>The domain id.</value>
        public string DomainId { get; }

        /// <summary>
        /// Gets the event type id.
        /// </summary>
        /// <value>The event type id.</value>
        public string EventTypeId { get; }

        /// <summary>
        /// Gets the hostname.
        /// </summary>
        /// <value>The hostname.</value>
        public string Hostname { get; }

        /// <summary>
        /// Gets the creation time.
        /// </summary>
        /// <value>The creation time.</value>
        public DateTimeOffset CreationTime { get; }

        /// <summary>
        /// Gets the log time.
        /// </summary>
        /// <value>The log time.</value>
        public DateTimeOffset LogTime { get; }

        /// <summary>
        /// Gets the username.
        /// </summary>
        /// <value>The username.</value>
        public string UserName { get; }

        /// <summary>
        /// Gets the workstation name.
        /// </summary>
        /// <value>The workstation name.</value>
        public string WorkstationName { get; }

        /// <summary>
        /// Gets the device id.
        /// </summary>
        /// <value>The device id.</value>
        public string DeviceId { get; }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        public string DeviceName { get; }

        /// <summary>
        /// Gets the division id of the device.
        /// </summary>
        /// <value>The division id of the device.</value>
        public string DeviceDivisionId { get; }

        /// <summary>
        /// Gets the person id.
        /// </summary>
        /// <value>The person id.</value>
        public string PersonId { get; }

        /// <summary>
        /// Gets the last name of the person.
        /// </summary>
        /// <value>The last name of the person.</value>
        public string PersonLastName { get; }

        /// <summary>
        /// Gets the first name of the person.
        /// </summary>
        /// <value>The first name of the person.</value>
        public string PersonFirstName { get; }

        /// <summary>
        /// Gets the person number.
        /// </summary>
        /// <value>The person number.</value>
        public string PersonNo { get; }

        /// <summary>
        /// Gets the division id of the person.
        /// </summary>
        /// <value>The division id of the person.</value>
        public string PersonDivisionId { get; }

        /// <summary>
        /// Gets the credential id.
        /// </summary>
        /// <value>The credential id.</value>
        public string CredentialId { get; }

        /// <summary>
        /// Gets the external number of the credential.
        /// </summary>
        /// <value>The external number of the credential.</value>
        public string CredentialNo { get; }

        /// <summary>
        /// Gets the division id of the credential.
        /// </summary>
        /// <value>The division id of the credential.</value>
        public string CredentialDivisionId { get; }

        /// <summary>
        /// Gets the area id.
        /// </summary>
        /// <value>The area id.</value>
        public string AreaId { get; }

        /// <summary>
        /// Gets the name of the area.
        /// </summary>
        /// <value>The name of the area.</value>
        public string AreaName { get; }

        /// <summary>
        /// Gets the division id of the area.
        /// </summary>
        /// <value>The division id of the area.</value>
        public string AreaDivisionId { get; }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>The properties.</value>
        public IDictionary<string, string> Properties { get; }
    }
}
