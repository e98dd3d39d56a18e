using System.Globalization;
using System.Resources;

namespace Ixdalin.VALVOZA.Common.Languages;

/// <summary>
/// The texts shown to the user (Resources.resx, the neutral language), read by key through the
/// ResourceManager.
/// </summary>
public sealed class Resources
{
    private static ResourceManager? _resourceManager;

    private Resources() { }

    public static ResourceManager ResourceManager
        => _resourceManager ??= new ResourceManager(typeof(Resources).FullName!, typeof(Resources).Assembly);

    public static CultureInfo? Culture { get; set; }

    public static string EventTypeId_BackupRestoreHistory_Created => ResourceManager.GetString(nameof(EventTypeId_BackupRestoreHistory_Created), Culture)!;

    public static string EventTypeId_BackupRestoreHistory_Deleted => ResourceManager.GetString(nameof(EventTypeId_BackupRestoreHistory_Deleted), Culture)!;

    public static string EventTypeId_BackupRestoreHistory_Updated => ResourceManager.GetString(nameof(EventTypeId_BackupRestoreHistory_Updated), Culture)!;

    public static string EventTypeId_Backup_CancelationRequested => ResourceManager.GetString(nameof(EventTypeId_Backup_CancelationRequested), Culture)!;

    public static string EventTypeId_Backup_Canceled => ResourceManager.GetString(nameof(EventTypeId_Backup_Canceled), Culture)!;

    public static string EventTypeId_Backup_Failed => ResourceManager.GetString(nameof(EventTypeId_Backup_Failed), Culture)!;

    public static string EventTypeId_Backup_Started => ResourceManager.GetString(nameof(EventTypeId_Backup_Started), Culture)!;

    public static string EventTypeId_Backup_Stopped => ResourceManager.GetString(nameof(EventTypeId_Backup_Stopped), Culture)!;

    public static string EventTypeId_Configuration_Created => ResourceManager.GetString(nameof(EventTypeId_Configuration_Created), Culture)!;

    public static string EventTypeId_Configuration_Deleted => ResourceManager.GetString(nameof(EventTypeId_Configuration_Deleted), Culture)!;

    public static string EventTypeId_Configuration_ImportFromRefDevice => ResourceManager.GetString(nameof(EventTypeId_Configuration_ImportFromRefDevice), Culture)!;

    public static string EventTypeId_Configuration_Updated => ResourceManager.GetString(nameof(EventTypeId_Configuration_Updated), Culture)!;

    public static string EventTypeId_DeviceAssignment_Created_With_Param => ResourceManager.GetString(nameof(EventTypeId_DeviceAssignment_Created_With_Param), Culture)!;

    public static string EventTypeId_DeviceAssignment_Deleted_With_Param => ResourceManager.GetString(nameof(EventTypeId_DeviceAssignment_Deleted_With_Param), Culture)!;

    public static string EventTypeId_DeviceAssignment_Updated_With_Param => ResourceManager.GetString(nameof(EventTypeId_DeviceAssignment_Updated_With_Param), Culture)!;

    public static string EventTypeId_DeviceGroup_Created => ResourceManager.GetString(nameof(EventTypeId_DeviceGroup_Created), Culture)!;

    public static string EventTypeId_DeviceGroup_Created_With_Param => ResourceManager.GetString(nameof(EventTypeId_DeviceGroup_Created_With_Param), Culture)!;

    public static string EventTypeId_DeviceGroup_Deleted => ResourceManager.GetString(nameof(EventTypeId_DeviceGroup_Deleted), Culture)!;

    public static string EventTypeId_DeviceGroup_Deleted_With_Param => ResourceManager.GetString(nameof(EventTypeId_DeviceGroup_Deleted_With_Param), Culture)!;

    public static string EventTypeId_DeviceGroup_Updated => ResourceManager.GetString(nameof(EventTypeId_DeviceGroup_Updated), Culture)!;

    public static string EventTypeId_DeviceGroup_Updated_With_Param => ResourceManager.GetString(nameof(EventTypeId_DeviceGroup_Updated_With_Param), Culture)!;

    public static string EventTypeId_Device_ChangedToSecure => ResourceManager.GetString(nameof(EventTypeId_Device_ChangedToSecure), Culture)!;

    public static string EventTypeId_Device_Created => ResourceManager.GetString(nameof(EventTypeId_Device_Created), Culture)!;

    public static string EventTypeId_Device_Deleted => ResourceManager.GetString(nameof(EventTypeId_Device_Deleted), Culture)!;

    public static string EventTypeId_Device_Updated => ResourceManager.GetString(nameof(EventTypeId_Device_Updated), Culture)!;

    public static string EventTypeId_Restore_CancelationRequested => ResourceManager.GetString(nameof(EventTypeId_Restore_CancelationRequested), Culture)!;

    public static string EventTypeId_Restore_Canceled => ResourceManager.GetString(nameof(EventTypeId_Restore_Canceled), Culture)!;

    public static string EventTypeId_Restore_Failed => ResourceManager.GetString(nameof(EventTypeId_Restore_Failed), Culture)!;

    public static string EventTypeId_Restore_Started => ResourceManager.GetString(nameof(EventTypeId_Restore_Started), Culture)!;

    public static string EventTypeId_Restore_Stopped => ResourceManager.GetString(nameof(EventTypeId_Restore_Stopped), Culture)!;

    public static string EventTypeId_ValvozaPerson_Created => ResourceManager.GetString(nameof(EventTypeId_ValvozaPerson_Created), Culture)!;

    public static string EventTypeId_ValvozaPerson_Deleted => ResourceManager.GetString(nameof(EventTypeId_ValvozaPerson_Deleted), Culture)!;

    public static string EventTypeId_ValvozaPerson_PasscodeUpdated => ResourceManager.GetString(nameof(EventTypeId_ValvozaPerson_PasscodeUpdated), Culture)!;

    public static string EventTypeId_ValvozaPerson_Updated => ResourceManager.GetString(nameof(EventTypeId_ValvozaPerson_Updated), Culture)!;

    public static string EventTypesCategoryName => ResourceManager.GetString(nameof(EventTypesCategoryName), Culture)!;
}
