using System;
using System.Net.Http;
using Microsoft.Rest;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// An Access Control event object.
    /// </summary>
    public class AcsEvent
    {
        /// <summary>
        /// Initializes a new instance of the AcsEvent class.
        /// </summary>
        public AcsEvent()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AcsEvent class.
        /// </summary>
        /// <param name="id">Event Id.</param>
        /// <param name="eventTypeId">Event type id.</param>
        /// <param name="displayText">Event display text.</param>
        /// <param name="deviceId">Device Id.</param>
        /// <param name="deviceName">Device Name.</param>
        /// <param name="credentialHolderId">Credential Holder Id.</param>
        /// <param name="credentialHolderFirstName">Credential Holder First Name.</param>
        /// <param name="credentialHolderLastName">Credential Holder Last Name.</param>
        /// <param name="credentialId">Credential Id.</param>
        /// <param name="credentialNo">Credential No.</param>
        /// <param name="creationTime">Creation date and time of event.</param>
        /// <param name="loggedTime">Logged date and time of event.</param>
        /// <param name="expirationTime">Expiration date and time of
        /// event.</param>
        public AcsEvent(DateTimeOffset creationTime, DateTimeOffset loggedTime, string id = default(string), string eventTypeId = default(string), string displayText = default(string), string deviceId = default(string), string deviceName = default(string), string credentialHolderId = default(string), string credentialHolderFirstName = default(string), string credentialHolderLastName = default(string), string credentialId = default(string), string credentialNo = default(string), DateTimeOffset? expirationTime = default(DateTimeOffset?))
        {
            // Every string field is optional and may stay null. Validate performs no checks, so a
            // partly filled event is accepted as is.
            Id = id;
            EventTypeId = eventTypeId;
            DisplayText = displayText;
            DeviceId = deviceId;
            DeviceName = deviceName;
            CredentialHolderId = credentialHolderId;
            CredentialHolderFirstName = credentialHolderFirstName;
            CredentialHolderLastName = credentialHolderLastName;
            CredentialId = credentialId;
            CredentialNo = credentialNo;
            // CreationTime and LoggedTime are non-nullable, which is why the constructor requires
            // them. The parameterless constructor, or JSON missing either field, leaves them at
            // default(DateTimeOffset), which equals DateTimeOffset.MinValue, and nothing here
            // detects that. An explicit JSON null for either field fails deserialization in
            // Newtonsoft.Json, because a null cannot be converted to a non-nullable value type.
            CreationTime = creationTime;
            LoggedTime = loggedTime;
            // ExpirationTime is the only nullable time. Null means no expiration value was
            // supplied, and it can be null whether the field is absent or explicitly null in JSON.
            ExpirationTime = expirationTime;
        }

        /// <summary>
        /// Gets or sets event Id.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets event type id.
        /// </summary>
        [JsonProperty(PropertyName = "eventTypeId")]
        public string EventTypeId { get; set; }

        /// <summary>
        /// Gets or sets event display text.
        /// </summary>
        [JsonProperty(PropertyName = "displayText")]
        public string DisplayText { get; set; }

        /// <summary>
        /// Gets or sets device Id.
        /// </summary>
        [JsonProperty(PropertyName = "deviceId")]
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets device Name.
        /// </summary>
        [JsonProperty(PropertyName = "deviceName")]
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets credential Holder Id.
        /// </summary>
        [JsonProperty(PropertyName = "credentialHolderId")]
        public string CredentialHolderId { get; set; }

        /// <summary>
        /// Gets or sets credential Holder First Name.
        /// </summary>
        [JsonProperty(PropertyName = "credentialHolderFirstName")]
        public string CredentialHolderFirstName { get; set; }

        /// <summary>
        /// Gets or sets credential Holder Last Name.
        /// </summary>
        [JsonProperty(PropertyName = "credentialHolderLastName")]
        public string CredentialHolderLastName { get; set; }

        /// <summary>
        /// Gets or sets credential Id.
        /// </summary>
        [JsonProperty(PropertyName = "credentialId")]
        public string CredentialId { get; set; }

        /// <summary>
        /// Gets or sets credential No.
        /// </summary>
        [JsonProperty(PropertyName = "credentialNo")]
        public string CredentialNo { get; set; }

        /// <summary>
        /// Gets or sets creation date and time of event.
        /// </summary>
        [JsonProperty(PropertyName = "creationTime")]
        public DateTimeOffset CreationTime { get; set; }

        /// <summary>
        /// Gets or sets logged date and time of event.
        /// </summary>
        [JsonProperty(PropertyName = "loggedTime")]
        public DateTimeOffset LoggedTime { get; set; }

        /// <summary>
        /// Gets or sets expiration date and time of event.
        /// </summary>
        [JsonProperty(PropertyName = "expirationTime")]
        public DateTimeOffset? ExpirationTime { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
        }
    }
}
