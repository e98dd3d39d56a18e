namespace Ixdalin.Ace.Core.Constants
{
    /// <summary>
    /// Used to define event categories and subcategories in the event schema and the event manager.
    /// </summary>
    /// <seealso cref="EventTypeConstants"/>
    public static class EventCategories
    {
        /// <summary>
        /// Access was granted at an access point.
        /// </summary>
        /// <seealso cref="AccessGrantedDidNotEnter"/>
        public const string AccessGranted = "EventCategories.AccessGranted";

        /// <summary>
        /// Access was granted at an access point, but the credential holder did not enter.
        /// </summary>
        public const string AccessGrantedDidNotEnter = "EventCategories.AccessGranted.DidNotEnter";

        /// <summary>
        /// Access was denied at an access point.
        /// </summary>
        /// <seealso cref="AccessDeniedBlacklisted"/>
        /// <seealso cref="AccessDeniedUnknownCard"/>
        /// <seealso cref="AccessDeniedInvalidTimeModel"/>
        /// <seealso cref="AccessDeniedNotAuthorized"/>
        public const string AccessDenied = "EventCategories.AccessDenied";

        /// <summary>
        /// Access was denied at an access point because the credential was blacklisted.
        /// </summary>
        public const string AccessDeniedBlacklisted = "EventCategories.AccessDenied.Blacklisted";

        /// <summary>
        /// Access was denied at an access point because the card was unknown.
        /// </summary>
        public const string AccessDeniedUnknownCard = "EventCategories.AccessDenied.UnknownCard";

        /// <summary>
        /// Access was denied at an access point because the credential was outside of the valid time model.
        /// </summary>
        public const string AccessDeniedInvalidTimeModel = "EventCategories.AccessDenied.InvalidTimeModel";

        /// <summary>
        /// Access was denied at an access point because the credential holder is not authorized to enter.
        /// </summary>
        public const string AccessDeniedNotAuthorized = "EventCategories.AccessDenied.NotAuthorized";

        /// <summary>
        /// Request access was denied because the operator clicked "Reject" in the Video UI.
        /// </summary>
        public const string AccessRequestDenied = "EventCategories.AccessDenied.AccessRequestDenied";

        /// <summary>
        /// Request access was denied because the operator did not respond to the request in time.
        /// </summary>
        public const string AccessRequestTimeout = "EventCategories.AccessDenied.AccessRequestTimeout";

        /// <summary>
        /// Access was denied because the reader requires additional screening.
        /// </summary>
        public const string AccessDeniedScreeningRequired = "EventCategories.AccessDenied.ScreeningRequired";

        /// <summary>
        /// An access request that requires a manual authorization.
        /// </summary>
        public const string AccessRequest = "EventCategories.AccessRequest";

        /// <summary>
        /// A device state has changed, for example a door was opened.
        /// </summary>
        public const string DeviceStateChanged = "EventCategories.DeviceStateChanged";

        /// <summary>
        /// A credential holder object has changed.
        /// </summary>
        public const string CredentialHolderChanged = "EventCategories.CredentialHolderChanged";

        /// <summary>
        /// A company has changed.
        /// </summary>
        public const string CompanyChanged = "EventCategories.CompanyChanged";

        /// <summary>
        /// Information about offline changes in sub controllers.
        /// </summary>
        public const string Maintenance = "EventCategories.Maintenance";

        /// <summary>
        /// Warnings.
        /// </summary>
        public const string Warning = "EventCategories.Warning";

        /// <summary>
        /// Alarms.
        /// </summary>
        /// <seealso cref="AlarmDoorOpenUnauthorized"/>
        /// <seealso cref="AlarmDoorOpenTooLong"/>
        public const string Alarm = "EventCategories.Alarm";

        /// <summary>
        /// An alarm occurred because a door was opened, which was not requested via an access grant/unlatch event.
        /// </summary>
        public const string AlarmDoorOpenUnauthorized = "EventCategories.Alarm.DoorOpenUnauthorized";

        /// <summary>
        /// An alarm occurred because the door was opened for too long.
        /// </summary>
        public const string AlarmDoorOpenTooLong = "EventCategories.Alarm.OpenTooLong";

        /// <summary>
        /// A threat report.
        /// </summary>
        public const string Threat = "EventCategories.Threat";
    }
}
