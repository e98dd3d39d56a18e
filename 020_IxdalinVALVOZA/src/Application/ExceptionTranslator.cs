/*
 * Turns any exception into text for the user. GetTranslationResourceKey maps the exception's
 * runtime type to a localization key, or returns null when no type matches. Translate then either
 * fetches the localized string for that key, passing a few identifying values as format arguments,
 * or, with no key, falls back to the server's message from MAP5000 API 400/409 replies or to the
 * exception's own Message. GetResource swallows lookup and formatting failures and hands back the
 * key itself, so a missing resource still yields readable text. The only state is the two injected
 * services, which are set once in the constructor.
 */
using System.Net.Http;
using System.Security.Cryptography;
using Ixdalin.VALVOZA.Application.Exceptions;
using Ixdalin.VALVOZA.AMS.Integration.Exceptions;
using Ixdalin.VALVOZA.BackupRestore.Exceptions;
using Ixdalin.VALVOZA.Common.Exceptions;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Exceptions.AccessProfiles;
using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;
using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreHistory;
using Ixdalin.VALVOZA.Domain.Exceptions.Configurations;
using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceHistory;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.Exceptions.PersonToSync;
using Ixdalin.VALVOZA.Domain.Exceptions.SmartKeyProfiles;
using Ixdalin.VALVOZA.Domain.Exceptions.Licenses;
using Ixdalin.VALVOZA.Infrastructure.Exceptions;
using Ixdalin.VALVOZA.MAP5000.Client;
using Ixdalin.VALVOZA.MAP5000.Client.Extensions;
using Ixdalin.VALVOZA.MAP5000.Client.Exceptions;
using Ixdalin.VALVOZA.Providers;
using Ixdalin.VALVOZA.Synchronization.Exceptions;
using SynchronizationOngoingException = Ixdalin.VALVOZA.Common.Exceptions.SynchronizationOngoingException;
using FluentValidation;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application;

#pragma warning disable SA1516      // Deactivates warning about empty lines between code elements in switch
#pragma warning disable IDE0078     // Expression pattern

/// <summary>
/// Needs only a logger and a resources provider; it keeps no state between calls, so one instance
/// can translate any number of exceptions.
/// </summary>
internal sealed class ExceptionTranslator : IExceptionTranslator
{
    /// <summary>
    /// Writes a debug entry for every Translate call and a warning for every exception type that
    /// has no key.
    /// </summary>
    private readonly ILogger<ExceptionTranslator> _logger;
    /// <summary>
    /// Supplies the localized strings that keys are resolved against; GetResource is its only user.
    /// </summary>
    private readonly IResourcesProvider _resourcesProvider;

    /// <summary>
    /// Both dependencies are required, so a missing registration fails when the object is built
    /// instead of on the first translation.
    /// </summary>
    public ExceptionTranslator(ILogger<ExceptionTranslator> logger, IResourcesProvider resourcesProvider)
    {
        // Null is rejected here so that the later calls through _logger never meet a null field.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        // Same guard as for the logger; a null provider would otherwise throw only once
        // GetResource runs.
        _resourcesProvider = resourcesProvider ?? throw new ArgumentNullException(nameof(resourcesProvider));
    }

    /// <summary>
    /// Returns localized text when a key exists and raw server or exception text otherwise. For
    /// example, DeviceWithSameNameAlreadyExistsException with DeviceName "Door1" resolves to
    /// "Error_DeviceWithSameNameAlreadyExists", and the resource is formatted with "Door1".
    /// </summary>
    public string Translate(Exception exception)
    {
        // A null exception throws before anything is logged or looked up.
        System.ArgumentNullException.ThrowIfNull(exception, nameof(exception));

        // Only the type name is logged, not the message, so message content does not reach the
        // debug log.
        _logger.LogDebug("Received exception of type '{ExceptionType}' to translate", exception.GetType().Name);

        // This call also logs a warning when it finds no key, so an unmapped exception produces
        // both a debug entry and a warning.
        string translationResourceKey = GetTranslationResourceKey(exception);

        // A null key selects the first switch. There, ApiException<Error400> and
        // ApiException<Error409> yield the server's message through the client's ErrorMessage
        // extension, and every other type, including other ApiException variants, yields
        // exception.Message. A non-null key selects the second switch. There, three types pass
        // values in the order their resources expect, for example LoginID before DeviceName. The
        // ValidationException arm and the default arm do the same thing. These arms test the outer
        // exception, so when a TaskCanceledException's key came from its inner exception, the
        // lookup runs without arguments.
        return translationResourceKey is null
            ? exception switch
            {
                // extract server-side 400 error message:
                ApiException<Error400> apiException => apiException.ErrorMessage(),

                // extract server-side 409 error message:
                ApiException<Error409> apiException => apiException.ErrorMessage(),

                _ => exception.Message
            }
            : exception switch
            {
                DeviceGroupWithSameNameAlreadyExistsException ex => GetResource(translationResourceKey, ex.Name),
                DeviceWithSameNameAlreadyExistsException ex => GetResource(translationResourceKey, ex.DeviceName),
                PersonLoginIDInUseException ex => GetResource(translationResourceKey, ex.LoginID, ex.DeviceName),
                ValidationException _ => GetResource(translationResourceKey),
                _ => GetResource(translationResourceKey)
            };
    }

    /// <summary>
    /// Public, so callers can get the bare key without the localized text; a null return means "no
    /// translation known" and is not an error. Several types share one key, for example the two
    /// license exceptions both give "Error_License", and the device-assignment and person
    /// exceptions reuse "Error_DeviceIsMissing".
    /// </summary>
    public string GetTranslationResourceKey(Exception exception)
    {
        // Guards the public entry point on its own, since this method can be called without going
        // through Translate.
        System.ArgumentNullException.ThrowIfNull(exception, nameof(exception));

        // Arms are tested top to bottom and the first match wins. That matters where types derive
        // from each other: AuthenticationTagMismatchException derives from CryptographicException,
        // so it has to come first to keep its own key, and the compiler rejects an arm that an
        // earlier one already covers. ValidationException returns its message instead of a key, so
        // Translate passes that message to GetResource as a resource name, and the message itself
        // comes back if the lookup throws. TaskCanceledException recurses into its inner
        // exception. For example, an inner TimeoutException gives "Error_Timeout", and with no
        // inner exception the result is "Error_TaskCanceleled". The recursion ends with the
        // inner-exception chain, and each level whose inner exception is unmapped logs its own
        // warning.
        string resourceName = exception switch
        {
            // Access Profile Exceptions
            AccessProfileBadNameException _ => "Error_AccessProfileBadName",

            // Configuration Exceptions
            ConfigurationBadKeyException _ => "Error_ConfigurationBadKey",
            ConfigurationBadValueException _ => "Error_ConfigurationBadValue",

            // Database Exceptions:
            DatabaseException _ => "Error_DatabaseException",
            DbUpdateConcurrencyException _ => "Error_DbUpdateConcurrencyException",

            // DeviceAssignment Exceptions:
            DeviceAssignmentBadDeviceException _ => "Error_DeviceIsMissing",
            DeviceAssignmentBadDeviceGroupException _ => "Error_DeviceGroupIsMissing",
            DeviceAssignmentBadLoginException _ => "Error_LoginIsMissing",
            DeviceAssignmentBadUserException _ => "Error_PersonIsMissing",
            DeviceAssignmentDeviceAssignedToNonExistingDeviceGroupException _ => "Error_WrongDeviceGroup",
            DeviceAssignmentDeviceNotAssignedToAnyGroupException _ => "Error_NoDeviceGroupAssignment",
            DeviceAssignmentLocalUserCannotBeAssignedToDeviceGroupException _ => "Error_LocalUserCannotBeAssignedToDeviceGroup",
            DeviceAssignmentLocalUserTooManyDevicesAssignedException _ => "Error_LocalUserTooManyDevicesAssigned",
            DeviceAssignmentMissingException _ => "Error_DeviceAssignmentIsMissing",
            DeviceAssignmentRequiredDeviceGroupMissingException _ => "Error_DeviceGroupIsMissing",
            DeviceAssignmentRequiredDeviceMissingException _ => "Error_DeviceIsMissing",
            DeviceAssignmentRequiredPersonMissingException _ => "Error_PersonIsMissing",
            DeviceAssignmentTypeNotFoundException _ => "Error_IllegalDeviceAssignmentType",
            DeviceAssignmentWrongAssignmentToDeviceAssignmentException _ => "Error_WrongAssignmentToDeviceAssignment",
            DeviceAssignmentWrongAssignmentToGroupAssignmentException _ => "Error_WrongAssignmentToGroupAssignment",

            // DeviceGroup Exceptions:
            DeviceGroupBadNameException _ => "Error_DeviceGroupBadName",
            DeviceGroupNotFoundException _ => "Error_DeviceGroupNotFound",
            DeviceGroupWithSameNameAlreadyExistsException _ => "Error_DeviceGroupAlreadyExists",

            // Device Exceptions:
            DeviceAlreadyExistsException _ => "Error_DeviceAlreadyExists",
            DeviceAlreadyMarkedAsSecureException _ => "Error_DeviceAlreadySecured",
            DeviceBadDeviceAssignmentsException _ => "Error_DeviceAssignmentIsMissing",
            DeviceBadHostnameException _ => "Error_HostnameIsMissing",
            DeviceBadIpAddressException _ => "Error_IpAddressIsMissing",
            DeviceBadNameException _ => "Error_NameIsMissing",
            DeviceBadNetworkAddressException _ => "Error_NetworkAddressIsMissing",
            DeviceBadPasswordException _ => "Error_PasswordIsMissing",
            DeviceBadPortException _ => "Error_PortIsMissing",
            DeviceBadProductIdException _ => "Error_ProductIdMissing",
            DeviceBadSychronizationStatusException _ => "Error_SynchronizationStatusMissing",
            DeviceBadThumbprintException _ => "Error_DeviceThumbprintIsMissing",
            DeviceBadUsernameException _ => "Error_UsernameIsMissing",
            DeviceDeletionRejectedBecauseOfDeviceAssignmentsException _ => "Error_DeviceHasAssignments",
            DeviceFailedToRequestRangesFromPanelException _ => "Error_FailedToRequestRanges",
            DeviceFailedToRequestSerialNumberException _ => "Error_GetSerialNumber",
            DeviceFailedToRequestThumbprintException _ => "Error_FailedToRequestPanelThumbprint",
            DeviceImportRejectedNotMultiUserRangesConfiguredException _ => "Error_DeviceNoMultiUserRangesConfigured",
            DeviceMultiDeviceRangesMissingException _ => "Error_DeviceMultiDeviceUserRangesMissing",
            DeviceNotAvailableException _ => "Error_DeviceNotAvailable",
            DeviceNoFreeLoginsException _ => "Error_NoFreeLogin",
            DeviceNotFoundException _ => "Error_DeviceNotFound",
            DeviceNotRespondingException _ => "Error_PanelIsNotResponding",
            DeviceNotSecuredException _ => "Error_DeviceNotSecured",
            DevicePasscodeRequiredException _ => "Error_PasscodeMissing",
            DeviceSerialNumberDoesNotMatchException _ => "Error_WrongSerialNumber",
            DeviceThumbprintDoesNotMatchException _ => "Error_InvalidThumbprint",
            DeviceThumbprintMissingException _ => "Error_DeviceThumbprintIsEmpty",
            DeviceWithSameNameAlreadyExistsException _ => "Error_DeviceWithSameNameAlreadyExists",
            DeviceWithSameNetworkAddressAlreadyExistsException _ => "Error_DuplicatePanelNetworkAddress",
            ThumbprintException _ => "Error_InvalidThumbprint",

            // DeviceHistory Exceptions:
            DeviceHistoryBadDeviceIdentifierException _ => "Error_IllegalDeviceIdentifier",

            // License Exceptions:
            LicenseExceededException _ => "Error_License",
            NoLicenseException _ => "Error_License",

            // Generic Exceptions:
            AuthorityConfigurationMissingException _ => "Error_AuthorityURLUnavailable",
            UserContextMissingException _ => "Error_UserContextMissing",

            // ACS authentication Exceptions:
            FailedToRequestConfigurationException _ => "Error_FailedToRequestConfiguration",

            // Person Exceptions:
            PersonAccessBadAccessTypeException _ => "Error_IllegalAccessType",
            PersonAccessBadLoginException _ => "Error_LoginIsMissing",
            PersonAccessCannotBeRevertedException _ => "Error_PersonAccessCannotBeReverted",
            PersonAccessDoesNotAcceptAnEndDateException _ => "Error_PersonAccessDoesNotAcceptAnEndDate",
            PersonAccessRequiresAnEndDateException _ => "Error_PersonAccessRequiresAnEndDate",
            PersonAccessTypeBadIdentifierException _ => "Error_IllegalAccessType",
            PersonAccessTypeBadNameException _ => "Error_IllegalAccessType",
            PersonAlreadyAssociatedToAmsPersonException _ => "Error_PersonAlreadyAssociated",
            PersonAlreadyPromotedException _ => "Error_PersonAlreadyPromoted",
            PersonBadAceIdentifierException _ => "Error_AmsPersonIdentifierIsMissing",
            PersonBadLanguageException _ => "Error_PersonLanguageIsMissing",
            PersonBadDeviceException _ => "Error_DeviceIsMissing",
            PersonBadNameException _ => "Error_NameIsMissing",
            PersonBadPhoneNumberException _ => "Error_PhoneNumberIsMissing",
            PersonDeleteInAmsException _ => "Error_PersonDeleteFailedInAms",
            PersonExportToAmsException _ => "Error_PersonExportToAmsFailed",
            PersonLanguageBadIdentifierException _ => "Error_IllegalLanguageType",
            PersonLanguageBadNameException _ => "Error_LanguageIsMissing",
            PersonLoginCannotBeChangedException _ => "Error_LoginCannotBeChanged",
            PersonLoginIDInUseException _ => "Error_LoginIDInUse",
            PersonNameBadFirstnameException _ => "Error_PersonFirstnameIsMissing",
            PersonNameBadLastnameException _ => "Error_PersonLastnameIsMissing",
            PersonNameFirstnameInvalidCharException _ => "Error_UserFirstnameContainsIllegalCharacters",
            PersonNameFirstnameTooLongException _ => "Error_PersonFirstnameTooLong",
            PersonNameLastnameInvalidCharException _ => "Error_UserLastnameContainsIllegalCharacters",
            PersonNameLastnameTooLongException _ => "Error_PersonLastnameTooLong",
            PersonNotFoundException _ => "Error_PersonNotFound",
            PersonNotFoundInAmsException _ => "Error_PersonNotFoundInAms",
            PersonPasscodeBadPasscodeException _ => "Error_PasscodeIsMissing",
            PersonPasscodeCannotBeRevertedException _ => "Error_PasscodeCannotBeReverted",
            PersonPasscodeIllegalHashException _ => "Error_IllegalPasscodeHash",
            PersonSmartKeyBadSmartKeyTypeException _ => "Error_SmartKeyTypeIsMissing",
            PersonSmartKeyBadTokenException _ => "Error_SmartKeyTokenIsMissing",
            PersonSmartKeyRequiresSmartKeyProfileException _ => "Error_SmartKeyProfileIsMissing",
            PersonSmartKeyTypeBadIdentifierException _ => "Error_IllegalSmartKeyType",
            PersonSmartKeyTypeBadNameException _ => "Error_IllegalSmartKeyType",

            // Person To Sync Exceptions:
            PersonToSyncNoEntryForPersonExistsException _ => "Error_AmsPersonNotFound",

            // SmartKey Profile Exceptions:
            SmartKeyProfileBadNameException _ => "Error_IllegalSmartKeyProfile",

            // Synchronization Exceptions:
            SynchronizationOngoingException _ => "Error_SynchronizationOngoing",
            SynchronizationNoSynchronizationOngoingException _ => "Error_FailedToCancelSynchronization",

            // Backup/Restore Exceptions
            SynchronizationOngoingWhenTryingStartRestoreException _ => "Error_SynchronizationOngoingWhenTryingStartRestore",
            BackupRestoreOngoingException _ => "Error_BackupRestoreOngoing",
            BackupRestoreUnauthorizedAccessException _ => "Error_UnauthorizedAccess",
            BackupRestoreNotOngoingException _ => "Error_BackupRestoreNotOngoing",
            BackupRestoreConfigurationBadPasswordException _ => "Error_BackupRestoreInvalidPassword",
            BackupRestoreConfigurationNotFoundException _ => "Error_BackupRestoreConfigurationNotFound",
            BackupRestoreConfigurationBadRetentionPolicyException _ => "Error_BackupRestoreConfigurationBadRetentionPolicyInterval",
            BackupNotCompatibleWithCurrentVersionException _ => "Error_BackupNotCompatibleWithCurrentVersion",
            BackupNotFoundException _ => "Error_BackupNotFoundException",
            RestoreModeException _ => "Error_RestoreModeDataCannotBeChanged",
            BackupRestoreOngoingWhenTryingStartSyncException _ => "Error_RestoreOngoingWhenTryingStartSync",

            // Backup/Restore Hisotry
            BackupRestoreHistoryNotFoundException _ => "Error_BackupRestoreHistory_NotFound",
            BackupRestoreHistoryUnacknowledgedNotFoundException _ => "Error_BackupRestoreHistory_NotFoundToAcknowledge",

            // Block Cipher Encrypt/Decrypt Exceptions
            AuthenticationTagMismatchException _ => "Error_AuthenticationTagMismatchException",
            CryptographicException _ => "Error_CryptographicOperation",

            // Validation Exceptions
            ValidationException e => e.Message,              // Since FluentValidation messages cannot be translated yet return them always

            // HTTP Exceptions:
            HttpRequestException _ => "Error_DeviceNotAvailable",
            TimeoutException _ => "Error_Timeout",
            TaskCanceledException e => e.InnerException is not null
                ? GetTranslationResourceKey(e.InnerException)
                : "Error_TaskCanceleled",

            _ => null
        };

        // Null here means no arm matched, or a recursive call for a TaskCanceledException's inner
        // exception found nothing.
        if (resourceName is null)
        {
            // The warning makes a missing mapping visible in the logs; the caller still gets null
            // and chooses its own fallback.
            _logger.LogWarning("No localization found for exception: {ExceptionType}", exception.GetType().Name);
        }

        // Translate depends on null, not an empty string, to switch to the untranslated fallback.
        return resourceName;
    }

    /// <summary>
    /// Calls without extra arguments pass an empty array, so the provider is asked for the plain
    /// string with nothing to format.
    /// </summary>
    private string GetResource(string resourceName, params string[] args)
    {
        // Every exception from the provider is caught, so a bad key or a format mismatch never
        // replaces the exception being translated. The caught exception is not logged.
        try
        {
            // The arguments fill the resource's placeholders in the order given. For
            // PersonLoginIDInUseException, for example, LoginID comes first and DeviceName second.
            return _resourcesProvider.ResourceByName(resourceName, args);
        }
        catch
        {
            // the translation resource name could not be found or a formatting exception occured (when using arguments)
            return resourceName;
        }
    }
}
