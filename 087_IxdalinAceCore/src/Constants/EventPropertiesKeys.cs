namespace Ixdalin.Ace.Core.Constants
{
    /// <summary>
    /// Defines the keys for event properties used in event entities or alarm categories.
    /// </summary>
    public static class EventPropertiesKeys
    {
        /// <summary>
        /// Credential expiration time.
        /// </summary>
        public const string ExpirationTime = "EventPropertiesKeys.ExpirationTime";

        /// <summary>
        /// Credential not before time.
        /// </summary>
        public const string NotBeforeTime = "EventPropertiesKeys.NotBeforeTime";

        /// <summary>
        /// Text including tokens that will be displayed as event message.
        /// </summary>
        /// <remarks>
        /// <see cref="EventCategories.AccessGranted"/>, <see cref="EventCategories.AccessDenied"/> and <see cref="EventCategories.AccessRequest"/> categories generate the JSON object in the event,
        /// with the actual tokens. The TokenFormatter class then replaces the tokens with the actual values.
        /// </remarks>
        public const string DisplayText = "EventPropertiesKeys.DisplayText";

        /// <summary>
        /// ID of the credential holder.
        /// </summary>
        public const string CredentialHolderId = "EventPropertiesKeys.CredentialHolderId";

        /// <summary>
        /// ID of the credential.
        /// </summary>
        public const string CredentialId = "EventPropertiesKeys.CredentialId";

        /// <summary>
        /// First name of the credential holder.
        /// </summary>
        public const string FirstName = "EventPropertiesKeys.FirstName";

        /// <summary>
        /// Last name of the credential holder.
        /// </summary>
        public const string LastName = "EventPropertiesKeys.LastName";

        /// <summary>
        /// Device name.
        /// </summary>
        public const string DeviceName = "EventPropertiesKeys.DeviceName";
    }
}
