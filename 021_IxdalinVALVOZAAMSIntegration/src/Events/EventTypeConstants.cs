using Ixdalin.MessageBroker.Contracts;

namespace Ixdalin.VALVOZA.AMS.Integration.Events;

/// <summary>
/// Holds constants for defining all relevant event types of this domain.
/// </summary>
public static class EventTypeConstants
{
    /// <summary>
    /// Separator of domain and event identifier.
    /// </summary>
    private const string _eventSeparator = ".EV.";

    // ==================================================================================================================
    // Name Prefixes of Event Type IDs
    // ==================================================================================================================

    // Prefixes for VALVOZA Person Data MessageBroker events
    private const string _valvozaPersonEventPrefix = "MUMPERSON" + _eventSeparator;

    /// <summary>
    /// Ids take the form prefix + ".EV." + action, e.g. "MUMPERSON.EV.CREATED". Every full id must
    /// stay within the 32-character limit EventTypeProvider enforces. Changing a value renames the
    /// event type published on the broker.
    /// </summary>
    public const string EventTypeId_ValvozaPerson_Created = _valvozaPersonEventPrefix + "CREATED";
    public const string EventTypeId_ValvozaPerson_Updated = _valvozaPersonEventPrefix + "UPDATED";
    public const string EventTypeId_ValvozaPerson_Deleted = _valvozaPersonEventPrefix + "DELETED";
    public const string EventTypeId_ValvozaPerson_PasscodeUpdated = _valvozaPersonEventPrefix + "PASSCODEUPDATED";

    // Prefixes for Device MessageBroker events
    private const string _valvozaDeviceEventPrefix = "DEVICE" + _eventSeparator;

    public const string EventTypeId_Device_Created = _valvozaDeviceEventPrefix + "CREATED";
    public const string EventTypeId_Device_Updated = _valvozaDeviceEventPrefix + "UPDATED";
    public const string EventTypeId_Device_Deleted = _valvozaDeviceEventPrefix + "DELETED";
    public const string EventTypeId_Device_ChangedToSecure = _valvozaDeviceEventPrefix + "CHANGEDTOSECURE";

    // Prefixes for Device Group MessageBroker events
    private const string _valvozaDeviceGroupEventPrefix = "DEVICEGROUP" + _eventSeparator;

    public const string EventTypeId_DeviceGroup_Created = _valvozaDeviceGroupEventPrefix + "CREATED";
    public const string EventTypeId_DeviceGroup_Updated = _valvozaDeviceGroupEventPrefix + "UPDATED";
    public const string EventTypeId_DeviceGroup_Deleted = _valvozaDeviceGroupEventPrefix + "DELETED";

    // Prefixes for Device Assignment MessageBroker events
    private const string _valvozaDeviceAssignmentEventPrefix = "DEVICEASSIGN" + _eventSeparator;

    /// <summary>
    /// The device assignment ids below are not registered in EventTypeProvider, so GetEventType
    /// returns null for them.
    /// </summary>
    public const string EventTypeId_DeviceAssignment_Created = _valvozaDeviceAssignmentEventPrefix + "CREATED";
    public const string EventTypeId_DeviceAssignment_Updated = _valvozaDeviceAssignmentEventPrefix + "UPDATED";
    public const string EventTypeId_DeviceAssignment_Deleted = _valvozaDeviceAssignmentEventPrefix + "DELETED";

    // Prefixes for Configuration MessageBroker events
    private const string _valvozaConfigurationEventPrefix = "CONFIGURATION" + _eventSeparator;

    public const string EventTypeId_Configuration_ImportFromRefDevice = _valvozaConfigurationEventPrefix + "IMPORTREFDEVICE";
    public const string EventTypeId_Configuration_Created = _valvozaConfigurationEventPrefix + "CREATED";
    public const string EventTypeId_Configuration_Updated = _valvozaConfigurationEventPrefix + "UPDATED";
    public const string EventTypeId_Configuration_Deleted = _valvozaConfigurationEventPrefix + "DELETED";

    // Prefixes for Backup MessageBroker events
    private const string _valvozaBackupEventPrefix = "BACKUP" + _eventSeparator;

    /// <summary>
    /// Backup and restore ids use the short "CANCELREQ" and the spelling "CANCELLED"; a consumer
    /// must match these strings exactly.
    /// </summary>
    public const string EventTypeId_Backup_CancelationRequested = _valvozaBackupEventPrefix + "CANCELREQ";
    public const string EventTypeId_Backup_Canceled = _valvozaBackupEventPrefix + "CANCELLED";
    public const string EventTypeId_Backup_Started = _valvozaBackupEventPrefix + "STARTED";
    public const string EventTypeId_Backup_Completed = _valvozaBackupEventPrefix + "COMPLETED";
    public const string EventTypeId_Backup_Failed = _valvozaBackupEventPrefix + "FAILED";

    // Prefixes for Restore MessageBroker events
    private const string _valvozaRestoreEventPrefix = "RESTORE" + _eventSeparator;

    public const string EventTypeId_Restore_CancelationRequested = _valvozaRestoreEventPrefix + "CANCELREQ";
    public const string EventTypeId_Restore_Canceled = _valvozaRestoreEventPrefix + "CANCELLED";
    public const string EventTypeId_Restore_Started = _valvozaRestoreEventPrefix + "STARTED";
    public const string EventTypeId_Restore_Completed = _valvozaRestoreEventPrefix + "COMPLETED";
    public const string EventTypeId_Restore_Failed = _valvozaRestoreEventPrefix + "FAILED";

    // Prefixes for Backup Restore MessageBroker events
    private const string _valvozaBackupRestoreHistoryEventPrefix = "BACKUPRESTOREHISTORY" + _eventSeparator;

    /// <summary>
    /// The backup restore history prefix alone is 24 characters, leaving 8 for the action;
    /// "CREATED", "UPDATED" and "DELETED" fit. These ids are not registered in EventTypeProvider
    /// either.
    /// </summary>
    public const string EventTypeId_BackupRestoreHistory_Created = _valvozaBackupRestoreHistoryEventPrefix + "CREATED";
    public const string EventTypeId_BackupRestoreHistory_Updated = _valvozaBackupRestoreHistoryEventPrefix + "UPDATED";
    public const string EventTypeId_BackupRestoreHistory_Deleted = _valvozaBackupRestoreHistoryEventPrefix + "DELETED";

    /// <summary>
    /// The property IsVisible makes sense only in case of events displayed by IXDALIN Security Management System. 
    /// </summary>
    public const string EventProperty_IsVisible = "AmsEventType.IsVisible";
    /// <summary>
    /// EventTypeProvider uses this key to attach the VALVOZA category JSON to every event type that
    /// lacks it.
    /// </summary>
    public const string EventCategoryJson = "AmsEventCategories.6666.EventCategoryJson";
}
