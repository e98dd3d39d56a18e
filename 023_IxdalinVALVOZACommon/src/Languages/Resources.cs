using System.Globalization;
using System.Resources;

namespace Ixdalin.VALVOZA.Common.Languages;

/// <summary>
/// The texts shown to the user (Resources.resx, the neutral language), one property per entry as
/// the resource generator writes them, read by key through the ResourceManager.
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

    public static string Error_AccessProfileBadName => ResourceManager.GetString(nameof(Error_AccessProfileBadName), Culture)!;

    public static string Error_AmsPersonIdentifierBadValue => ResourceManager.GetString(nameof(Error_AmsPersonIdentifierBadValue), Culture)!;

    public static string Error_AmsPersonIdentifierIsMissing => ResourceManager.GetString(nameof(Error_AmsPersonIdentifierIsMissing), Culture)!;

    public static string Error_AmsPersonIdentifierNotAllowed => ResourceManager.GetString(nameof(Error_AmsPersonIdentifierNotAllowed), Culture)!;

    public static string Error_AmsPersonNotFound => ResourceManager.GetString(nameof(Error_AmsPersonNotFound), Culture)!;

    public static string Error_AuthenticationTagMismatchException => ResourceManager.GetString(nameof(Error_AuthenticationTagMismatchException), Culture)!;

    public static string Error_AuthorityURLUnavailable => ResourceManager.GetString(nameof(Error_AuthorityURLUnavailable), Culture)!;

    public static string Error_BackupNotCompatibleWithCurrentVersion => ResourceManager.GetString(nameof(Error_BackupNotCompatibleWithCurrentVersion), Culture)!;

    public static string Error_BackupNotFoundException => ResourceManager.GetString(nameof(Error_BackupNotFoundException), Culture)!;

    public static string Error_BackupRestoreConfigurationBadRetentionPolicyInterval => ResourceManager.GetString(nameof(Error_BackupRestoreConfigurationBadRetentionPolicyInterval), Culture)!;

    public static string Error_BackupRestoreConfigurationNotFound => ResourceManager.GetString(nameof(Error_BackupRestoreConfigurationNotFound), Culture)!;

    public static string Error_BackupRestoreHistory_NotFound => ResourceManager.GetString(nameof(Error_BackupRestoreHistory_NotFound), Culture)!;

    public static string Error_BackupRestoreHistory_NotFoundToAcknowledge => ResourceManager.GetString(nameof(Error_BackupRestoreHistory_NotFoundToAcknowledge), Culture)!;

    public static string Error_BackupRestoreInvalidPassword => ResourceManager.GetString(nameof(Error_BackupRestoreInvalidPassword), Culture)!;

    public static string Error_BackupRestoreNotOngoing => ResourceManager.GetString(nameof(Error_BackupRestoreNotOngoing), Culture)!;

    public static string Error_BackupRestoreOngoing => ResourceManager.GetString(nameof(Error_BackupRestoreOngoing), Culture)!;

    public static string Error_BadLanguage => ResourceManager.GetString(nameof(Error_BadLanguage), Culture)!;

    public static string Error_ChangeUserType => ResourceManager.GetString(nameof(Error_ChangeUserType), Culture)!;

    public static string Error_ConcurrencyTokenMissing => ResourceManager.GetString(nameof(Error_ConcurrencyTokenMissing), Culture)!;

    public static string Error_ConcurrencyTokenNotAllowed => ResourceManager.GetString(nameof(Error_ConcurrencyTokenNotAllowed), Culture)!;

    public static string Error_ConfigurationBadKey => ResourceManager.GetString(nameof(Error_ConfigurationBadKey), Culture)!;

    public static string Error_ConfigurationBadValue => ResourceManager.GetString(nameof(Error_ConfigurationBadValue), Culture)!;

    public static string Error_CryptographicOperation => ResourceManager.GetString(nameof(Error_CryptographicOperation), Culture)!;

    public static string Error_DatabaseException => ResourceManager.GetString(nameof(Error_DatabaseException), Culture)!;

    public static string Error_DbUpdateConcurrencyException => ResourceManager.GetString(nameof(Error_DbUpdateConcurrencyException), Culture)!;

    public static string Error_DeviceAlreadyExists => ResourceManager.GetString(nameof(Error_DeviceAlreadyExists), Culture)!;

    public static string Error_DeviceAlreadySecured => ResourceManager.GetString(nameof(Error_DeviceAlreadySecured), Culture)!;

    public static string Error_DeviceAssignmentIsMissing => ResourceManager.GetString(nameof(Error_DeviceAssignmentIsMissing), Culture)!;

    public static string Error_DeviceGroupAlreadyExists => ResourceManager.GetString(nameof(Error_DeviceGroupAlreadyExists), Culture)!;

    public static string Error_DeviceGroupBadName => ResourceManager.GetString(nameof(Error_DeviceGroupBadName), Culture)!;

    public static string Error_DeviceGroupIsMissing => ResourceManager.GetString(nameof(Error_DeviceGroupIsMissing), Culture)!;

    public static string Error_DeviceGroupNotFound => ResourceManager.GetString(nameof(Error_DeviceGroupNotFound), Culture)!;

    public static string Error_DeviceHasAssignments => ResourceManager.GetString(nameof(Error_DeviceHasAssignments), Culture)!;

    public static string Error_DeviceIsMissing => ResourceManager.GetString(nameof(Error_DeviceIsMissing), Culture)!;

    public static string Error_DeviceMultiDeviceUserRangesMissing => ResourceManager.GetString(nameof(Error_DeviceMultiDeviceUserRangesMissing), Culture)!;

    public static string Error_DeviceNoMultiUserRangesConfigured => ResourceManager.GetString(nameof(Error_DeviceNoMultiUserRangesConfigured), Culture)!;

    public static string Error_DeviceNotAvailable => ResourceManager.GetString(nameof(Error_DeviceNotAvailable), Culture)!;

    public static string Error_DeviceNotFound => ResourceManager.GetString(nameof(Error_DeviceNotFound), Culture)!;

    public static string Error_DeviceNotSecured => ResourceManager.GetString(nameof(Error_DeviceNotSecured), Culture)!;

    public static string Error_DeviceThumbprintIsEmpty => ResourceManager.GetString(nameof(Error_DeviceThumbprintIsEmpty), Culture)!;

    public static string Error_DeviceThumbprintIsMissing => ResourceManager.GetString(nameof(Error_DeviceThumbprintIsMissing), Culture)!;

    public static string Error_DeviceWithSameNameAlreadyExists => ResourceManager.GetString(nameof(Error_DeviceWithSameNameAlreadyExists), Culture)!;

    public static string Error_DuplicatePanelNetworkAddress => ResourceManager.GetString(nameof(Error_DuplicatePanelNetworkAddress), Culture)!;

    public static string Error_FailedToCancelSynchronization => ResourceManager.GetString(nameof(Error_FailedToCancelSynchronization), Culture)!;

    public static string Error_FailedToRequestConfiguration => ResourceManager.GetString(nameof(Error_FailedToRequestConfiguration), Culture)!;

    public static string Error_FailedToRequestPanelThumbprint => ResourceManager.GetString(nameof(Error_FailedToRequestPanelThumbprint), Culture)!;

    public static string Error_FailedToRequestRanges => ResourceManager.GetString(nameof(Error_FailedToRequestRanges), Culture)!;

    public static string Error_GetSerialNumber => ResourceManager.GetString(nameof(Error_GetSerialNumber), Culture)!;

    public static string Error_HostnameIsMissing => ResourceManager.GetString(nameof(Error_HostnameIsMissing), Culture)!;

    public static string Error_IllegalAccessType => ResourceManager.GetString(nameof(Error_IllegalAccessType), Culture)!;

    public static string Error_IllegalDeviceAssignmentType => ResourceManager.GetString(nameof(Error_IllegalDeviceAssignmentType), Culture)!;

    public static string Error_IllegalDeviceIdentifier => ResourceManager.GetString(nameof(Error_IllegalDeviceIdentifier), Culture)!;

    public static string Error_IllegalLanguageType => ResourceManager.GetString(nameof(Error_IllegalLanguageType), Culture)!;

    public static string Error_IllegalPasscodeHash => ResourceManager.GetString(nameof(Error_IllegalPasscodeHash), Culture)!;

    public static string Error_IllegalSmartKeyProfile => ResourceManager.GetString(nameof(Error_IllegalSmartKeyProfile), Culture)!;

    public static string Error_IllegalSmartKeyType => ResourceManager.GetString(nameof(Error_IllegalSmartKeyType), Culture)!;

    public static string Error_InvalidLoginId => ResourceManager.GetString(nameof(Error_InvalidLoginId), Culture)!;

    public static string Error_InvalidThumbprint => ResourceManager.GetString(nameof(Error_InvalidThumbprint), Culture)!;

    public static string Error_IpAddressIsMissing => ResourceManager.GetString(nameof(Error_IpAddressIsMissing), Culture)!;

    public static string Error_LanguageIsMissing => ResourceManager.GetString(nameof(Error_LanguageIsMissing), Culture)!;

    public static string Error_License => ResourceManager.GetString(nameof(Error_License), Culture)!;

    public static string Error_LocalUserCannotBeAssignedToDeviceGroup => ResourceManager.GetString(nameof(Error_LocalUserCannotBeAssignedToDeviceGroup), Culture)!;

    public static string Error_LocalUserTooManyDevicesAssigned => ResourceManager.GetString(nameof(Error_LocalUserTooManyDevicesAssigned), Culture)!;

    public static string Error_LoginCannotBeChanged => ResourceManager.GetString(nameof(Error_LoginCannotBeChanged), Culture)!;

    public static string Error_LoginIDInUse => ResourceManager.GetString(nameof(Error_LoginIDInUse), Culture)!;

    public static string Error_LoginIdOutOfRange => ResourceManager.GetString(nameof(Error_LoginIdOutOfRange), Culture)!;

    public static string Error_LoginIdTooLong => ResourceManager.GetString(nameof(Error_LoginIdTooLong), Culture)!;

    public static string Error_LoginIsMissing => ResourceManager.GetString(nameof(Error_LoginIsMissing), Culture)!;

    public static string Error_MultiPanelUserLoginIdInUse => ResourceManager.GetString(nameof(Error_MultiPanelUserLoginIdInUse), Culture)!;

    public static string Error_NameIsMissing => ResourceManager.GetString(nameof(Error_NameIsMissing), Culture)!;

    public static string Error_NetworkAddressIsMissing => ResourceManager.GetString(nameof(Error_NetworkAddressIsMissing), Culture)!;

    public static string Error_NoDeviceGroupAssignment => ResourceManager.GetString(nameof(Error_NoDeviceGroupAssignment), Culture)!;

    public static string Error_NoFreeLogin => ResourceManager.GetString(nameof(Error_NoFreeLogin), Culture)!;

    public static string Error_NoPersonGiven => ResourceManager.GetString(nameof(Error_NoPersonGiven), Culture)!;

    public static string Error_PanelIsNotResponding => ResourceManager.GetString(nameof(Error_PanelIsNotResponding), Culture)!;

    public static string Error_PasscodeCannotBeReverted => ResourceManager.GetString(nameof(Error_PasscodeCannotBeReverted), Culture)!;

    public static string Error_PasscodeIsMissing => ResourceManager.GetString(nameof(Error_PasscodeIsMissing), Culture)!;

    public static string Error_PasscodeMissing => ResourceManager.GetString(nameof(Error_PasscodeMissing), Culture)!;

    public static string Error_PasswordIsMissing => ResourceManager.GetString(nameof(Error_PasswordIsMissing), Culture)!;

    public static string Error_PersonAccessCannotBeReverted => ResourceManager.GetString(nameof(Error_PersonAccessCannotBeReverted), Culture)!;

    public static string Error_PersonAccessDoesNotAcceptAnEndDate => ResourceManager.GetString(nameof(Error_PersonAccessDoesNotAcceptAnEndDate), Culture)!;

    public static string Error_PersonAccessRequiresAnEndDate => ResourceManager.GetString(nameof(Error_PersonAccessRequiresAnEndDate), Culture)!;

    public static string Error_PersonActiveOnAboveMaximum => ResourceManager.GetString(nameof(Error_PersonActiveOnAboveMaximum), Culture)!;

    public static string Error_PersonActiveOnBelowMinimum => ResourceManager.GetString(nameof(Error_PersonActiveOnBelowMinimum), Culture)!;

    public static string Error_PersonAlreadyAssociated => ResourceManager.GetString(nameof(Error_PersonAlreadyAssociated), Culture)!;

    public static string Error_PersonAlreadyPromoted => ResourceManager.GetString(nameof(Error_PersonAlreadyPromoted), Culture)!;

    public static string Error_PersonDeleteFailedInAms => ResourceManager.GetString(nameof(Error_PersonDeleteFailedInAms), Culture)!;

    public static string Error_PersonExportToAmsFailed => ResourceManager.GetString(nameof(Error_PersonExportToAmsFailed), Culture)!;

    public static string Error_PersonFirstnameIsMissing => ResourceManager.GetString(nameof(Error_PersonFirstnameIsMissing), Culture)!;

    public static string Error_PersonFirstnameTooLong => ResourceManager.GetString(nameof(Error_PersonFirstnameTooLong), Culture)!;

    public static string Error_PersonIdentifierIsMissing => ResourceManager.GetString(nameof(Error_PersonIdentifierIsMissing), Culture)!;

    public static string Error_PersonIsMissing => ResourceManager.GetString(nameof(Error_PersonIsMissing), Culture)!;

    public static string Error_PersonLanguageIsMissing => ResourceManager.GetString(nameof(Error_PersonLanguageIsMissing), Culture)!;

    public static string Error_PersonLastnameIsMissing => ResourceManager.GetString(nameof(Error_PersonLastnameIsMissing), Culture)!;

    public static string Error_PersonLastnameTooLong => ResourceManager.GetString(nameof(Error_PersonLastnameTooLong), Culture)!;

    public static string Error_PersonNotFound => ResourceManager.GetString(nameof(Error_PersonNotFound), Culture)!;

    public static string Error_PersonNotFoundInAms => ResourceManager.GetString(nameof(Error_PersonNotFoundInAms), Culture)!;

    public static string Error_PhoneNumberIsMissing => ResourceManager.GetString(nameof(Error_PhoneNumberIsMissing), Culture)!;

    public static string Error_PortIsMissing => ResourceManager.GetString(nameof(Error_PortIsMissing), Culture)!;

    public static string Error_ProductIdMissing => ResourceManager.GetString(nameof(Error_ProductIdMissing), Culture)!;

    public static string Error_RequestedForHistoryEntriesIsOutOfRange => ResourceManager.GetString(nameof(Error_RequestedForHistoryEntriesIsOutOfRange), Culture)!;

    public static string Error_RestoreModeDataCannotBeChanged => ResourceManager.GetString(nameof(Error_RestoreModeDataCannotBeChanged), Culture)!;

    public static string Error_RestoreOngoingWhenTryingStartSync => ResourceManager.GetString(nameof(Error_RestoreOngoingWhenTryingStartSync), Culture)!;

    public static string Error_SmartKeyProfileIsMissing => ResourceManager.GetString(nameof(Error_SmartKeyProfileIsMissing), Culture)!;

    public static string Error_SmartKeyTokenIsMissing => ResourceManager.GetString(nameof(Error_SmartKeyTokenIsMissing), Culture)!;

    public static string Error_SmartKeyTypeIsMissing => ResourceManager.GetString(nameof(Error_SmartKeyTypeIsMissing), Culture)!;

    public static string Error_SynchronizationOngoing => ResourceManager.GetString(nameof(Error_SynchronizationOngoing), Culture)!;

    public static string Error_SynchronizationOngoingWhenTryingStartRestore => ResourceManager.GetString(nameof(Error_SynchronizationOngoingWhenTryingStartRestore), Culture)!;

    public static string Error_SynchronizationStatusMissing => ResourceManager.GetString(nameof(Error_SynchronizationStatusMissing), Culture)!;

    public static string Error_TaskCanceleled => ResourceManager.GetString(nameof(Error_TaskCanceleled), Culture)!;

    public static string Error_Timeout => ResourceManager.GetString(nameof(Error_Timeout), Culture)!;

    public static string Error_UnauthorizedAccess => ResourceManager.GetString(nameof(Error_UnauthorizedAccess), Culture)!;

    public static string Error_UserContextMissing => ResourceManager.GetString(nameof(Error_UserContextMissing), Culture)!;

    public static string Error_UserFirstnameContainsIllegalCharacters => ResourceManager.GetString(nameof(Error_UserFirstnameContainsIllegalCharacters), Culture)!;

    public static string Error_UserLastnameContainsIllegalCharacters => ResourceManager.GetString(nameof(Error_UserLastnameContainsIllegalCharacters), Culture)!;

    public static string Error_UsernameIsMissing => ResourceManager.GetString(nameof(Error_UsernameIsMissing), Culture)!;

    public static string Error_WrongAssignmentToDeviceAssignment => ResourceManager.GetString(nameof(Error_WrongAssignmentToDeviceAssignment), Culture)!;

    public static string Error_WrongAssignmentToGroupAssignment => ResourceManager.GetString(nameof(Error_WrongAssignmentToGroupAssignment), Culture)!;

    public static string Error_WrongDeviceGroup => ResourceManager.GetString(nameof(Error_WrongDeviceGroup), Culture)!;

    public static string Error_WrongSerialNumber => ResourceManager.GetString(nameof(Error_WrongSerialNumber), Culture)!;
}
