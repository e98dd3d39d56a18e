/*
 * Names the configuration settings of a visitor-management data layer as string constants and
 * seeds their first values into an Entity Framework Core model. FillDefaultValue is the one public
 * entry point. It adds three rows itself and then calls one private Fill method per feature area,
 * and each of those registers ConfigurationSystem rows through HasData. The last two calls seed
 * EmailTemplate and Notification rows instead. Every seeded row pairs a Group string (general,
 * receptionist, host or visitor) with a Key string and string values, so one key can carry a
 * different default for each role. The public arrays name related keys as sets.
 */
using System;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.Ace.VisitorManagement.Data
{
    /// <summary>
    /// Holds only constants, key lists and seed routines, with no instance state. Because const
    /// strings are copied into calling assemblies when those are compiled, changing a key's text
    /// means rebuilding every caller. Rows already stored under the old text stay there, and
    /// lookups by the new text no longer find them.
    /// </summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// Group names split the ConfigurationSystem rows by role. The same Key appears under
        /// several groups with different defaults; for example Key_CanAssignmentCard is seeded as
        /// "1" under receptionist and "0" under host. A lookup therefore has to supply both the
        /// Group and the Key to reach a single setting.
        /// </summary>
        public const string Group_General = "general";
        /// <summary>
        /// The stored text is the singular "receptionist" although the constant's name is plural.
        /// Rows and queries go by the string, so code should compare against this constant rather
        /// than a hand-typed group name.
        /// </summary>
        public const string Group_Receptionists = "receptionist";
        /// <summary>
        /// Host rows come from FillHostData, plus the CanAssignmentCard row added directly in
        /// FillDefaultValue. FillHostData repeats many receptionist personal-data and visit keys,
        /// with several of them set to "0" for this group.
        /// </summary>
        public const string Group_Host = "host";
        /// <summary>
        /// Visitor rows come from the self-registration Fill methods (AdvAuth, ScanOption, CheckIn,
        /// EndRegistration, CapturePhoto, SignNda) and from FillVisitor.
        /// </summary>
        public const string Group_Visitor = "visitor";
        public const string Group_MobileAccess = "mobileAccess";

        /// <summary>
        /// Keys (group "general") of the YPTOKEY mobile access backend's settings.
        /// </summary>
        public static readonly string[] YptokeyMobileAccessOptions =
        {
            "Yptokey_Account", "Yptokey_Password", "Yptokey_ServerPassword", "Yptokey_CompanyName", "Yptokey_RegServerAddress",
            "Yptokey_SDKbackend", "Yptokey_DelegatorAddress", "Yptokey_OrgSmartContractAddress"
        };

        // General
        public const string Key_Receptionist_FirstSave = "ReceptionistFirstSave";

        // Receptionist
        public const string Key_Preview_ChosenRole = "PreviewChosenRole";
        /// <summary>
        /// FillDefaultValue seeds no row for this key or for Key_Preview_ChosenRole, so a freshly
        /// migrated database holds no value for them until some other code writes one.
        /// </summary>
        public const string Key_Preview_RedirectSection = "PreviewRedirectSection";
        /// <summary>
        /// Seeded twice, in FillDefaultValue itself: Value "1" under the receptionist group and "0"
        /// under the host group.
        /// </summary>
        public const string Key_CanAssignmentCard = "CanAssignmentCard";

        // Blacklist
        public const string Key_Blacklisting_Enabled = "BlacklistingEnabled";
        /// <summary>
        /// All sixteen blacklist keys are seeded under the receptionist group by FillBlacklist, and
        /// every one of them gets Value "1". This includes the keys whose names suggest text, such
        /// as the callout and dialog texts. Only BlacklistingReasonEnabled also carries
        /// AdditionalValue "1".
        /// </summary>
        public const string Key_Blacklisting_BlacklistedBy = "BlacklistingBlacklistedBy";
        /// <summary>
        /// CanRemove and CanExempt are seeded as separate rows, so each can be changed
        /// independently in stored data.
        /// </summary>
        public const string Key_Blacklisting_CanRemove = "BlacklistingCanRemove";
        public const string Key_Blacklisting_CanExempt = "BlacklistingCanExempt";
        public const string Key_Blacklisting_ReasonEnabled = "BlacklistingReasonEnabled";
        public const string Key_Blacklisting_CalloutText = "BlacklistingCalloutText";
        public const string Key_Blacklisting_ExemptCalloutText = "BlacklistingExemptCalloutText";
        public const string Key_Blacklisting_WarningDialogEnabled = "BlacklistingWarningDialogEnabled";
        /// <summary>
        /// Modale and, further down, Lable are spelled this way in the stored strings as well as in
        /// the constant names. Correcting the spelling of a string would leave existing rows under
        /// the old key.
        /// </summary>
        public const string Key_Blacklisting_WarningDialogModaleText = "BlacklistingWarningDialogModaleText";
        public const string Key_Blacklisting_ReasonDialogEnabled = "BlacklistingReasonDialogEnabled";
        public const string Key_Blacklisting_ReasonDialogModaleText = "BlacklistingReasonDialogModaleText";
        public const string Key_Blacklisting_ReasonDialogTextField = "BlacklistingReasonDialogTextField";
        public const string Key_Blacklisting_ReasonDialogLableText = "BlacklistingReasonDialogLableText";
        public const string Key_Blacklisting_ReasonDialogHintText = "BlacklistingReasonDialogHintText";
        public const string Key_Blacklisting_SuccessDialogEnabled = "BlacklistingSuccessDialogEnabled";
        public const string Key_Blacklisting_SuccessDialogModaleText = "BlacklistingSuccessDialogModaleText";

        // Receptionist Personal Data
        public const string Key_PersonalData_Photo = "PersonalDataPhoto";
        /// <summary>
        /// These field keys are shared across groups. FillPersonalData seeds them for receptionist,
        /// FillHostData for host, and FillVisitor for visitor, and each group gets its own mix of
        /// "0" and "1". For visitor, FillSelfCapturePhoto adds the photo-capture row.
        /// </summary>
        public const string Key_PersonalData_UploadPhoto = "PersonalDataUploadPhoto";
        /// <summary>
        /// Capture photo is "1" for receptionist and visitor but "0" for host.
        /// </summary>
        public const string Key_PersonalData_CapturePhoto = "PersonalDataCapturePhoto";
        public const string Key_PersonalData_IdentityDocumentArea = "PersonalDataIdentityDocumentArea";
        public const string Key_PersonalData_IdentityDocumentAreaHeader = "PersonalDataIdentityDocumentAreaHeader";
        /// <summary>
        /// ScanDocument is seeded as "0" for host and as "1" for receptionist and visitor.
        /// </summary>
        public const string Key_PersonalData_ScanDocument = "PersonalDataScanDocument";
        public const string Key_PersonalData_Document = "PersonalDataDocument";
        public const string Key_PersonalData_DocumentNumber = "PersonalDataDocumentNumber";
        public const string Key_PersonalData_Nationality = "PersonalDataNationality";
        public const string Key_PersonalData_DateOfIssue = "PersonalDataDateOfIssue";
        public const string Key_PersonalData_DateOfExpiry = "PersonalDataDateOfExpiry";
        public const string Key_PersonalData_GeneralInformationArea = "PersonalDataGeneralInformationArea";
        public const string Key_PersonalData_GeneralInformationAreaHeader = "PersonalDataGeneralInformationAreaHeader";
        public const string Key_PersonalData_Title = "PersonalDataTitle";
        public const string Key_PersonalData_Gender = "PersonalDataGender";
        public const string Key_PersonalData_VisitorId = "PersonalDataVisitorId";
        public const string Key_PersonalData_FirstName = "PersonalDataFirstName";
        /// <summary>
        /// Of the name and address field keys, only LastName is seeded with AdditionalValue "1".
        /// This holds in all three of the receptionist, host and visitor groups.
        /// </summary>
        public const string Key_PersonalData_LastName = "PersonalDataLastName";
        /// <summary>
        /// Patronymic is seeded as "1" in every group that seeds personal-data fields.
        /// </summary>
        public const string Key_PersonalData_Patronymic = "PersonalDataPatronymic";
        public const string Key_PersonalData_Company = "PersonalDataCompany";
        public const string Key_PersonalData_DateOfBirth = "PersonalDataDateOfBirth";
        public const string Key_PersonalData_LicensePlateNumber = "PersonalDataLicensePlateNumber";
        public const string Key_PersonalData_StreetAndNumber = "PersonalDataStreetAndNumber";
        public const string Key_PersonalData_ZipCode = "PersonalDataZipCode";
        public const string Key_PersonalData_City = "PersonalDataCity";
        public const string Key_PersonalData_Country = "PersonalDataCountry";
        public const string Key_PersonalData_PhoneNumber = "PersonalDataPhoneNumber";
        public const string Key_PersonalData_Email = "PersonalDataEmail";
        public const string Key_PersonalData_Notes = "PersonalDataNotes";
        /// <summary>
        /// The document area and its header are "1" for receptionist, "0" for host, and only the
        /// area (not the header) is seeded for visitor, as "1".
        /// </summary>
        public const string Key_PersonalData_DocumentArea = "PersonalDataDocumentArea";
        public const string Key_PersonalData_DocumentAreaHeader = "PersonalDataDocumentAreaHeader";
        /// <summary>
        /// The three signed-document keys are "1" for receptionist and "0" for host. FillVisitor
        /// seeds none of them for the visitor group.
        /// </summary>
        public const string Key_PersonalData_NdaSigned = "PersonalDataNdaSigned";
        public const string Key_PersonalData_TermsOfUseSigned = "PersonalDataTermsOfUseSigned";
        public const string Key_PersonalData_OtherDocsSigned = "PersonalDataOtherDocsSigned";
        /// <summary>
        /// The pass and badge areas are seeded only under receptionist, and both are seeded as "0".
        /// </summary>
        public const string Key_PersonalData_VisitorPassArea = "PersonalDataVisitorPassArea";
        public const string Key_PersonalData_VisitorBadgeArea = "PersonalDataVisitorBadgeArea";
        /// <summary>
        /// The stored strings drop the PersonalData prefix, for example "DashboardApprove". In
        /// these rows Value holds a bucket name and AdditionalValue holds a number that counts from
        /// 0 within each bucket. primaryActions holds Approve 0, Deny 1, AssignCard 2 and Add 3;
        /// secondaryActions holds AssignMobileAccess 0 and VisitorPass 1; hiddenActions holds Edit
        /// 0.
        /// </summary>
        public const string Key_PersonalData_Dashboard_Approve = "DashboardApprove";
        public const string Key_PersonalData_Dashboard_Deny = "DashboardDeny";
        public const string Key_PersonalData_Dashboard_AssignCard = "DashboardAssignCard";
        public const string Key_PersonalData_Dashboard_Add = "DashboardAdd";
        public const string Key_PersonalData_Dashboard_Edit = "DashboardEdit";
        public const string Key_PersonalData_Dashboard_AssignMobileAccess = "DashboardAssignMobileAccess";
        public const string Key_PersonalData_Dashboard_VisitorPass = "DashboardVisitorPass";

        // Receptionist Visit Data
        public const string Key_Visit_CurrentVisitArea = "VisitCurrentVisitArea";
        /// <summary>
        /// Visit keys are seeded for receptionist by FillVisit, for host by FillHostData, and as a
        /// smaller set for visitor by FillVisitor. AccessProfile carries AdditionalValue "1" in the
        /// receptionist and host rows, but the visitor row has no AdditionalValue.
        /// </summary>
        public const string Key_Visit_CurrentVisitAreaHeader = "VisitCurrentVisitAreaHeader";
        public const string Key_Visit_AccessProfile = "VisitAccessProfile";
        public const string Key_Visit_Host = "VisitHost";
        /// <summary>
        /// Noted arrival and departure start as "0" for both receptionist and host, while the
        /// expected arrival and departure keys start as "1".
        /// </summary>
        public const string Key_Visit_NotedArrival = "VisitNotedArrival";
        public const string Key_Visit_NotedDeparture = "VisitNotedDeparture";
        /// <summary>
        /// Seeded only under the visitor group, with Value "0".
        /// </summary>
        public const string Key_Visit_VisitorHost = "VisitVisitorHost";
        public const string Key_Visit_ExpectedArrival = "VisitExpectedArrival";
        public const string Key_Visit_ExpectedDeparture = "VisitExpectedDeparture";
        public const string Key_Visit_Location = "VisitLocation";
        public const string Key_Visit_Baggage = "VisitBaggage";
        public const string Key_Visit_Reason = "VisitReason";
        public const string Key_Visit_ExtendedDoorOpeningTimes = "VisitExtendedDoorOpeningTimes";
        /// <summary>
        /// Attendant, Arrival, Departure and Notes are seeded only for the receptionist group;
        /// neither FillHostData nor FillVisitor adds them.
        /// </summary>
        public const string Key_Visit_Attendant = "VisitAttendant";
        public const string Key_Visit_Arrival = "VisitArrival";
        public const string Key_Visit_Departure = "VisitDeparture";
        public const string Key_Visit_Notes = "VisitNotes";
        /// <summary>
        /// The card area, its header, CheckInWithoutCard, ShowAllVisits and ShowListedCards are
        /// seeded only for receptionist.
        /// </summary>
        public const string Key_Visit_VisitorCardsArea = "VisitVisitorCardsArea";
        public const string Key_Visit_VisitorCardsAreaHeader = "VisitVisitorCardsAreaHeader";
        /// <summary>
        /// Seeded as "0", unlike its neighbours in FillVisit, which start at "1".
        /// </summary>
        public const string Key_Visit_VisitCheckInWithoutCard = "VisitCheckInWithoutCard";
        public const string Key_Visit_ShowAllVisits = "VisitShowAllVisits";
        public const string Key_Visit_ShowListedCards = "VisitShowListedCards";
        /// <summary>
        /// Both email switches are seeded as "0" for receptionist and for host, and they are not
        /// seeded for visitor.
        /// </summary>
        public const string Key_Visit_SentEmailToVisitor = "VisitSentEmailToVisitor";
        public const string Key_Visit_SentEmailToHostAboutCheckIn = "VisitSentEmailToHostAboutCheckIn";
        /// <summary>
        /// The stored string lacks the Visit prefix that the other visit keys carry. It is seeded
        /// as the text "8" under receptionist only. Consumers convert the text to a number, and
        /// nothing in this class constrains its range.
        /// </summary>
        public const string Key_Visit_DefaultVisitDuration = "DefaultVisitDuration";

        // Receptionist Visitor Delete
        public const string Key_PersonalData_DeleteWarningDialogEnabled = "PersonalDataDeleteWarningDialogEnabled";
        /// <summary>
        /// Seeded by FillVisitorDelete under receptionist, and all four rows start as "1".
        /// </summary>
        public const string Key_PersonalData_DeleteWarningDialogModaleText = "PersonalDataDeleteWarningDialogModaleText";
        public const string Key_PersonalData_DeleteSuccessDialogEnabled = "PersonalDataDeleteSuccessDialogEnabled";
        public const string Key_PersonalData_DeleteSuccessDialogModaleText = "PersonalDataDeleteSuccessDialogModaleText";

        // Host
        public const string Key_Host_Dashboard = "HostDashboard";
        /// <summary>
        /// Host_Dashboard and the two pre-registration keys are seeded as "1" under host by
        /// FillHostData, and under no other group.
        /// </summary>
        public const string Key_Host_PreRegistrationWithVisitorId = "HostPreRegistrationWithVisitorId";
        public const string Key_Host_PreRegistrationWithoutVisitorId = "HostPreRegistrationWithoutVisitorId";

        // General
        public const string Key_Ixdalin_supergraphic = "IxdalinSupergraphic";
        /// <summary>
        /// FillAdditional seeds the logo and supergraphic keys as "1" under general, and the day
        /// counts, capacity and upload mode as decimal strings.
        /// </summary>
        public const string Key_Ixdalin_logo = "IxdalinLogo";
        /// <summary>
        /// Seeded as "365". Like the other numeric settings it is stored as a string, so readers
        /// parse it before any arithmetic; this class does nothing to stop a non-numeric value from
        /// being stored later.
        /// </summary>
        public const string Key_RetentionPeriodDays = "RetentionPeriodDays";
        public const string Key_DefaultDocumentExpPeriodDays = "DefaultDocumentExpPeriodDays";
        /// <summary>
        /// Seeded as "30", next to the "365" seeded for DefaultDocumentExpPeriodDays.
        /// </summary>
        public const string Key_DefaultDocumentWarningPeriodDays = "DefaultDocumentWarningPeriodDays";
        /// <summary>
        /// Seeded as "100", as a string like the other general numbers.
        /// </summary>
        public const string Key_BuildingCapacity = "BuildingCapacity";
        public const string Key_DocumentUploadMode = "DocumentUploadMode";

        // Language
        public const string Key_ar_EG_Language = "ar-EG";
        /// <summary>
        /// The language keys are also culture tags in language-region form. FillLanguagues stores
        /// one JSON object per tag under general, and the Languages array lists the same tags.
        /// </summary>
        public const string Key_de_DE_Language = "de-DE";
        public const string Key_en_US_Language = "en-US";
        public const string Key_es_AR_Language = "es-AR";
        public const string Key_fr_FR_Language = "fr-FR";
        public const string Key_hu_HU_Language = "hu-HU";
        public const string Key_ja_JP_Language = "ja-JP";
        public const string Key_nl_NL_Language = "nl-NL";
        public const string Key_pl_PL_Language = "pl-PL";
        public const string Key_pt_BR_Language = "pt-BR";
        public const string Key_ru_RU_Language = "ru-RU";
        public const string Key_ro_RO_Language = "ro-RO";
        public const string Key_tr_TR_Language = "tr-TR";
        /// <summary>
        /// zh-CN and zh-TW are separate rows with separate display names, and both carry the
        /// yyyy/MM/dd date template.
        /// </summary>
        public const string Key_zh_CN_Language = "zh-CN";
        public const string Key_zh_TW_Language = "zh-TW";
        public const string Key_uk_UA_Language = "uk-UA";

        // Smtp Options
        public const string Key_SmtpServer = "SmtpServer";
        /// <summary>
        /// Seeded as "465", the well-known port for SMTP over implicit TLS. It is stored as a
        /// string like every other value here.
        /// </summary>
        public const string Key_SmtpPort = "SmtpPort";
        public const string Key_SmtpUsername = "SmtpUsername";
        /// <summary>
        /// The only ConfigurationSystem row in this class seeded with a null Value rather than a
        /// string, so code reading this key has to handle null as well as an empty string.
        /// </summary>
        public const string Key_SmtpPassword = "SmtpPassword";
        public const string Key_SmtpSender = "SmtpSender";
        public const string Key_SmtpSecureConnectionType = "SmtpSecureConnectionType";

        // Email Template
        public const string Key_EmailTemplateOptions = "EmailTemplateOptions";
        /// <summary>
        /// FillEmailTemplateOptions seeds all five email-template keys under general. The
        /// EmailTemplateOptions array lists four of them and leaves out AttachCalendar.
        /// </summary>
        public const string Key_EmailTemplateCarbonCopy = "EmailTemplateCarbonCopy";
        public const string Key_EmailTemplateBindCarbonCopy = "EmailTemplateBindCarbonCopy";
        public const string Key_EmailTemplateSubject = "EmailTemplateSubject";
        /// <summary>
        /// Seeded as "0"; the other email-template keys start as empty strings instead.
        /// </summary>
        public const string Key_EmailTemplateAttachCalendar = "EmailTemplateAttachCalendar";

        // Backend
        public const string Key_Ixdalin_BackendUrl = "Ixdalin_BackendUrl";
        /// <summary>
        /// FillBackendOptions seeds both URLs as empty strings with AdditionalValue "1", and the
        /// connection switch as "0".
        /// </summary>
        public const string Key_Ixdalin_FrontChannelUrl = "Ixdalin_FrontChannelUrl";
        public const string Key_Ixdalin_BackendConnectionEnabled = "Ixdalin_BackendConnectionEnabled";

        // Installer OnBoarding
        public const string Key_Ixdalin_Installer_CompanyName = "MA_Ixdalin_Installer_companyName";
        /// <summary>
        /// The stored strings use an MA_ prefix and a lower-camel suffix that differ from the
        /// constant names. FillInstallerOnBoarding seeds all six as "1" under general.
        /// </summary>
        public const string Key_Ixdalin_Installer_FirstName = "MA_Ixdalin_Installer_firstName";
        public const string Key_Ixdalin_Installer_LastName = "MA_Ixdalin_Installer_lastName";
        public const string Key_Ixdalin_Installer_Email = "MA_Ixdalin_Installer_email";
        public const string Key_Ixdalin_Installer_PhoneNumber = "MA_Ixdalin_Installer_phoneNumber";
        public const string Key_Ixdalin_Installer_Notes = "MA_Ixdalin_Installer_notes";

        // Visitor Adv Authentication
        public const string Key_SelfRegistration_VisitorAdvAuthDialogEnabled = "VisitorAdvAuthDialogEnabled";
        /// <summary>
        /// Seeded under visitor by FillSelfRegistrationAdvAuth. The dialog, enable and question
        /// keys start as "1"; the note title and note help keys start as "0".
        /// </summary>
        public const string Key_SelfRegistration_VisitorAdvAuthEnabled = "VisitorAdvAuthEnabled";
        public const string Key_SelfRegistration_VisitorAdvAuthQuestion = "VisitorAdvAuthQuestion";
        public const string Key_SelfRegistration_VisitorAdvAuthNoteTitle = "VisitorAdvAuthNoteTitle";
        /// <summary>
        /// The stored string ends in HelpText although the constant's name ends in HelpKey. Lookups
        /// use the string.
        /// </summary>
        public const string Key_SelfRegistration_VisitorAdvAuthNoteHelpKey = "VisitorAdvAuthNoteHelpText";

        // Visitor Check in
        public const string Key_SelfRegistration_VisitorCheckInEnabled = "VisitorCheckInEnabled";
        /// <summary>
        /// FillSelfRegistrationCheckIn seeds all six check-in keys as "1" under visitor.
        /// </summary>
        public const string Key_SelfRegistration_VisitorCheckInHeaderKey = "VisitorCheckInHeader";
        public const string Key_SelfRegistration_VisitorCheckInCounterEnabledKey = "VisitorCheckInCounterEnabled";
        public const string Key_SelfRegistration_VisitorCheckInCounterInfoKey = "VisitorCheckInCounterInfo";
        public const string Key_SelfRegistration_VisitorCheckInSelfEnabledKey = "VisitorCheckInSelfEnabled";
        public const string Key_SelfRegistration_VisitorCheckInSelfInfoKey = "VisitorCheckInSelfInfo";

        // Welcome Page
        public const string Key_SelfRegistration_VisitorReceptionEnabledKey = "VisitorReceptionEnabled";
        /// <summary>
        /// These reception keys are seeded by FillSelfEndRegistration together with the goodbye
        /// keys, not by a method of their own. The VisitorEnabled, AdvAuthEnabled and
        /// BlacklistEnabled rows carry AdditionalValue "1"; the overall ReceptionEnabled row does
        /// not.
        /// </summary>
        public const string Key_SelfRegistration_VisitorReceptionVisitorEnabledKey = "VisitorReceptionVisitorEnabled";
        public const string Key_SelfRegistration_VisitorReceptionCheckInCalloutKey = "VisitorReceptionCheckInCallout";
        public const string Key_SelfRegistration_VisitorReceptionCheckInInfoKey = "VisitorReceptionCheckInInfo";
        public const string Key_SelfRegistration_VisitorReceptionAdvAuthEnabledKey = "VisitorReceptionAdvAuthEnabled";
        public const string Key_SelfRegistration_VisitorReceptionAdvAuthCalloutKey = "VisitorReceptionAdvAuthCallout";
        public const string Key_SelfRegistration_VisitorReceptionAdvAuthInfoKey = "VisitorReceptionAdvAuthInfo";
        public const string Key_SelfRegistration_VisitorReceptionBlacklistEnabledKey = "VisitorReceptionBlacklistEnabled";
        public const string Key_SelfRegistration_VisitorReceptionBlacklistCalloutKey = "VisitorReceptionBlacklistCallout";
        public const string Key_SelfRegistration_VisitorReceptionBlacklistInfoKey = "VisitorReceptionBlacklistInfo";

        // End Page
        public const string Key_SelfRegistration_VisitorGoodbyeEnabledKey = "VisitorGoodbyeEnabled";
        /// <summary>
        /// All seven goodbye keys are seeded as "1" under visitor.
        /// </summary>
        public const string Key_SelfRegistration_VisitorGoodbyeCalloutKey = "VisitorGoodbyeCallout";
        public const string Key_SelfRegistration_VisitorGoodbyeInfoKey = "VisitorGoodbyeInfo";
        public const string Key_SelfRegistration_VisitorGoodbyeBadgeReceptionKey = "VisitorGoodbyeBadgeReception";
        public const string Key_SelfRegistration_VisitorGoodbyePrintoutReceptionKey = "VisitorGoodbyePrintoutReception";
        public const string Key_SelfRegistration_VisitorGoodbyeGoodDayKey = "VisitorGoodbyeGoodDay";
        public const string Key_SelfRegistration_VisitorGoodbyeKey = "VisitorGoodbye";

        // Capture Photo
        public const string Key_SelfRegistration_VisitorCapturePhotoEnabledKey = "VisitorCapturePhotoEnabled";
        /// <summary>
        /// FillSelfCapturePhoto seeds these three keys, plus the visitor-group row for
        /// PersonalDataCapturePhoto.
        /// </summary>
        public const string Key_SelfRegistration_VisitorCapturePhotoHeaderKey = "VisitorCapturePhotoHeader";
        public const string Key_SelfRegistration_VisitorCapturePhotoNextButtonHoverKey = "VisitorCapturePhotoNextButtonHover";

        // Sign NDA
        public const string Key_SelfRegistration_VisitorNDAEnabledKey = "VisitorNDAEnabled";
        /// <summary>
        /// FillSelfSignNda seeds all eleven NDA keys as "1" under visitor.
        /// </summary>
        public const string Key_SelfRegistration_VisitorNDADialogEnabledKey = "VisitorNDADialogEnabled";
        public const string Key_SelfRegistration_VisitorNDAHeaderKey = "VisitorNDAHeader";
        public const string Key_SelfRegistration_VisitorNDAHeaderHelpKey = "VisitorNDAHeaderHelp";
        /// <summary>
        /// The stored string ends in HeaderHelp, so it does not match the constant's name. It is a
        /// different key from "VisitorNDAHeaderHelp", and the two rows must stay distinct.
        /// </summary>
        public const string Key_SelfRegistration_VisitorNDASigningHeaderKey = "VisitorNDASigningHeaderHelp";
        public const string Key_SelfRegistration_VisitorNDANoteTitleKey = "VisitorNDANoteTitle";
        public const string Key_SelfRegistration_VisitorNDANoteHelpKey = "VisitorNDANoteHelpText";
        public const string Key_SelfRegistration_VisitorNDANextButtonHoverKey = "VisitorNDANextButtonHover";
        public const string Key_SelfRegistration_VisitorNDAHeaderLinkKey = "VisitorNDAHeaderLink";
        public const string Key_SelfRegistration_VisitorNDASignatureKey = "VisitorNDASignature";
        public const string Key_SelfRegistration_VisitorNDAUseSignaturePadKey = "VisitorNDAUseSignaturePad";

        // Welcome Screen
        public const string Key_SelfRegistration_VisitorScanOptionEnabled = "VisitorScanOptionEnabled";
        /// <summary>
        /// All four scan-option keys are seeded as "1" under visitor by
        /// FillSelfRegistrationScanOption.
        /// </summary>
        public const string Key_SelfRegistration_VisitorScanOptionTitle = "VisitorScanOptionTitle";
        public const string Key_SelfRegistration_VisitorScanOptionScanBtnHelpText = "VisitorScanOptionScanBtnHelpText";
        public const string Key_SelfRegistration_VisitorScanOptionManualEnterHelpText = "VisitorScanOptionManualEnterHelpText";

        // Visitor
        public const string Key_Visitor_RegistrationWithVisitorId = "VisitorRegistrationWithVisitorId";
        /// <summary>
        /// FillVisitor seeds these five keys as "1" under visitor.
        /// </summary>
        public const string Key_Visitor_RegistrationWithoutVisitorId = "VisitorRegistrationWithoutVisitorId";
        public const string Key_Visitor_Welcome = "VisitorWelcome";
        public const string Key_Visitor_EnterYourVisitorId = "VisitorEnterYourVisitorId";
        public const string Key_Visitor_NeedHelp = "VisitorNeedHelp";
        /// <summary>
        /// The contact-information area, its header and AcceptTermsOfUse are seeded only for the
        /// visitor group.
        /// </summary>
        public const string Key_PersonalData_ContactInformationArea = "PersonalDataContactInformationArea";
        public const string Key_PersonalData_ContactInformationAreaHeader = "PersonalDataContactInformationAreaHeader";
        public const string Key_PersonalData_AcceptTermsOfUse = "PersonalDataAcceptTermsOfUse";

        /// <summary>
        /// Lists the language tags as a key set. FillLanguagues keeps its own separate list of
        /// rows, so adding a language means adding a constant, an entry here and a JSON row there.
        /// The array is in a different order from the seed rows; ru-RU comes before ro-RO here.
        /// </summary>
        public static string[] Languages = new string[] {
            Key_ar_EG_Language,
            Key_de_DE_Language,
            Key_en_US_Language,
            Key_es_AR_Language,
            Key_fr_FR_Language,
            Key_hu_HU_Language,
            Key_ja_JP_Language,
            Key_nl_NL_Language,
            Key_pl_PL_Language,
            Key_pt_BR_Language,
            Key_ru_RU_Language,
            Key_ro_RO_Language,
            Key_tr_TR_Language,
            Key_zh_CN_Language,
            Key_zh_TW_Language,
            Key_zh_TW_Language,
            Key_uk_UA_Language,
        };

        /// <summary>
        /// Names the six SMTP keys that FillSmtpOptions seeds, in a different order from the seed
        /// rows.
        /// </summary>
        public static string[] SmtpClientOptions = new string[] {
            Key_SmtpServer,
            Key_SmtpPort,
            Key_SmtpSecureConnectionType,
            Key_SmtpUsername,
            Key_SmtpSender,
            Key_SmtpPassword,
        };

        /// <summary>
        /// Names four of the five keys seeded by FillEmailTemplateOptions.
        /// Key_EmailTemplateAttachCalendar is not in this list.
        /// </summary>
        public static string[] EmailTemplateOptions = new string[] {
            Key_EmailTemplateOptions,
            Key_EmailTemplateSubject,
            Key_EmailTemplateCarbonCopy,
            Key_EmailTemplateBindCarbonCopy,
        };

        /// <summary>
        /// Id of the Notification row seeded by FillNotification. HasData needs an explicit key,
        /// and a literal Guid keeps that key the same on every model build. Changing this value
        /// makes the next migration delete the old row and insert a new one.
        /// </summary>
        public static Guid NotificationTypes_PendingCards = Guid.Parse("4F1A025C-EDDB-4512-82E1-73795CD9FE57");
        /// <summary>
        /// Takes the ModelBuilder of a model being configured. HasData only records seed rows in
        /// the model, and migrations turn differences in them into inserts, updates and deletes.
        /// Edits to any value here therefore reach a database through a new migration, not when
        /// this method runs.
        /// </summary>
        public static void FillDefaultValue(ModelBuilder modelBuilder) 
        {
            // Each HasData call adds to the seed set of its entity type instead of replacing it.
            // That is why the rows can be split across the Fill methods, and why the order of the
            // calls below has no effect on the result. No Group and Key pair is repeated across
            // these calls.
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_General, Key = Key_Receptionist_FirstSave, Value = "0" },

                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_CanAssignmentCard, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_CanAssignmentCard, Value = "0" },
            });

            // Each Fill method below targets ConfigurationSystem, except FillEmailTemplate and
            // FillNotification, which seed their own entity types.
            FillBlacklist(modelBuilder);
            FillVisitorDelete(modelBuilder);
            FillAdditional(modelBuilder);
            FillLanguagues(modelBuilder);
            FillSmtpOptions(modelBuilder);
            FillEmailTemplateOptions(modelBuilder);

            // Receptionist
            FillPersonalData(modelBuilder);
            FillVisit(modelBuilder);
            // Host rows include visit keys as well as personal-data keys, because FillHostData
            // seeds both for that group.
            FillHostData(modelBuilder);

            // Visitor
            FillSelfRegistrationAdvAuth(modelBuilder);
            // Every method in this block writes only visitor-group rows.
            FillSelfRegistrationScanOption(modelBuilder);
            FillSelfRegistrationCheckIn(modelBuilder);
            FillSelfEndRegistration(modelBuilder);
            FillSelfCapturePhoto(modelBuilder);
            FillSelfSignNda(modelBuilder);
            FillVisitor(modelBuilder);

            FillBackendOptions(modelBuilder);
            FillEmailTemplate(modelBuilder);
            FillInstallerOnBoarding(modelBuilder);
            // Seeds the single Notification row keyed by NotificationTypes_PendingCards.
            FillNotification(modelBuilder);
        }

        /// <summary>
        /// Seeds sixteen receptionist rows, one per blacklist key, all with Value "1". No host or
        /// visitor rows come from here. The visitor-side blacklist texts use the separate
        /// VisitorReceptionBlacklist keys seeded in FillSelfEndRegistration.
        /// </summary>
        private static void FillBlacklist(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_Enabled, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_CalloutText, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_ExemptCalloutText, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_BlacklistedBy, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_CanRemove, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_CanExempt, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_ReasonEnabled, Value = "1" , AdditionalValue="1"},
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_ReasonDialogEnabled, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_ReasonDialogHintText, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_ReasonDialogLableText, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_ReasonDialogModaleText, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_ReasonDialogTextField, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_SuccessDialogEnabled, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_SuccessDialogModaleText, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_WarningDialogEnabled, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Blacklisting_WarningDialogModaleText, Value = "1" },
            });
        }

        /// <summary>
        /// Seeds the four delete-dialog rows under receptionist, all with Value "1".
        /// </summary>
        private static void FillVisitorDelete(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_DeleteSuccessDialogEnabled, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_DeleteSuccessDialogModaleText, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_DeleteWarningDialogEnabled, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_DeleteWarningDialogModaleText, Value = "1" },
            });
        }

        /// <summary>
        /// Seeds seven general rows: two "1" switches for the graphics, and the numeric defaults
        /// "365", "365", "30" and "100" for retention, document expiry, document warning and
        /// building capacity, plus "1" for the upload mode.
        /// </summary>
        private static void FillAdditional(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[] {
                new ConfigurationSystem { Group = Group_General, Key = Key_Ixdalin_supergraphic, Value = "1" },
                new ConfigurationSystem { Group = Group_General, Key = Key_Ixdalin_logo, Value = "1" },
                new ConfigurationSystem { Group = Group_General, Key = Key_RetentionPeriodDays, Value = "365"},
                new ConfigurationSystem { Group = Group_General, Key = Key_DefaultDocumentExpPeriodDays, Value = "365"},
                new ConfigurationSystem { Group = Group_General, Key = Key_DefaultDocumentWarningPeriodDays, Value = "30"},
                new ConfigurationSystem { Group = Group_General, Key = Key_BuildingCapacity, Value = "100"},
                new ConfigurationSystem { Group = Group_General, Key = Key_DocumentUploadMode, Value = "1" },
            });
        }

        /// <summary>
        /// Seeds one general row for each of the sixteen culture tags. Each Value is a JSON object
        /// holding "value": "1", a display name, and a templates object with dateTemplate and
        /// timeTemplate strings.
        /// </summary>
        private static void FillLanguagues(ModelBuilder modelBuilder)
        {
            // The JSON is stored as text. The en-US entry has no spaces and the others do, which a
            // JSON parser ignores, but a broken quote or brace makes that one language's value
            // unparseable. Date templates differ per culture; for example de-DE uses dd.MM.yyyy
            // and ja-JP uses yyyy/MM/dd.
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[] {
                new ConfigurationSystem { Group = Group_General, Key = Key_ar_EG_Language, Value = "{\"value\": \"1\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_de_DE_Language, Value = "{\"value\": \"1\", \"name\": \"German (Germany)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_en_US_Language, Value = "{\"value\":\"1\", \"name\":\"English (United States)\",\"templates\": {\"dateTemplate\":\"MM/dd/yyyy\",\"timeTemplate\":\"hh:mm a\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_es_AR_Language, Value = "{\"value\": \"1\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_fr_FR_Language, Value = "{\"value\": \"1\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_hu_HU_Language, Value = "{\"value\": \"1\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_ja_JP_Language, Value = "{\"value\": \"1\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_nl_NL_Language, Value = "{\"value\": \"1\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_pl_PL_Language, Value = "{\"value\": \"1\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_pt_BR_Language, Value = "{\"value\": \"1\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_ro_RO_Language, Value = "{\"value\": \"1\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_ru_RU_Language, Value = "{\"value\": \"1\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_tr_TR_Language, Value = "{\"value\": \"1\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_zh_CN_Language, Value = "{\"value\": \"1\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_zh_TW_Language, Value = "{\"value\": \"1\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = Group_General, Key = Key_uk_UA_Language, Value = "{\"value\": \"1\", \"name\": \"Ukrainian (Ukraine)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
            });
        }

        /// <summary>
        /// Seeds the six SMTP rows under general. Server, username and sender start as empty
        /// strings, the port as "465", the connection type as "2" and the password as null. Only
        /// the server and port rows carry AdditionalValue "1".
        /// </summary>
        private static void FillSmtpOptions(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_General, Key = Key_SmtpServer, Value = "", AdditionalValue = "1" },
                new ConfigurationSystem { Group = Group_General, Key = Key_SmtpPort, Value = "465", AdditionalValue = "1" },
                new ConfigurationSystem { Group = Group_General, Key = Key_SmtpSecureConnectionType, Value = "2" },
                new ConfigurationSystem { Group = Group_General, Key = Key_SmtpUsername, Value = "" },
                new ConfigurationSystem { Group = Group_General, Key = Key_SmtpSender, Value = "" },
                new ConfigurationSystem { Group = Group_General, Key = Key_SmtpPassword, Value = null },
            });
        }

        /// <summary>
        /// Seeds five general rows. Options, subject and both carbon-copy keys start as empty
        /// strings and AttachCalendar as "0"; only the subject row has AdditionalValue "1".
        /// </summary>
        private static void FillEmailTemplateOptions(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_General, Key = Key_EmailTemplateOptions, Value = "" },
                new ConfigurationSystem { Group = Group_General, Key = Key_EmailTemplateSubject, Value = "", AdditionalValue = "1" },
                new ConfigurationSystem { Group = Group_General, Key = Key_EmailTemplateCarbonCopy, Value = "" },
                new ConfigurationSystem { Group = Group_General, Key = Key_EmailTemplateBindCarbonCopy, Value = "" },
                new ConfigurationSystem { Group = Group_General, Key = Key_EmailTemplateAttachCalendar, Value = "0" },
            });
        }

        /// <summary>
        /// Seeds three general rows: two empty URL strings with AdditionalValue "1", and the
        /// connection switch as "0".
        /// </summary>
        private static void FillBackendOptions(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_General, Key = Key_Ixdalin_BackendUrl, Value = "" , AdditionalValue  = "1"},
                new ConfigurationSystem { Group = Group_General, Key = Key_Ixdalin_FrontChannelUrl, Value = "", AdditionalValue = "1"},
                new ConfigurationSystem { Group = Group_General, Key = Key_Ixdalin_BackendConnectionEnabled, Value = "0" },
            });
        }
       
        /// <summary>
        /// Seeds the receptionist personal-data switches, then the dashboard action rows. The
        /// dashboard rows use bucket names in Value and positions in AdditionalValue rather than
        /// "0"/"1" flags.
        /// </summary>
        private static void FillPersonalData(ModelBuilder modelBuilder)
        {
            // Every field switch here is "1". Only the pass and badge areas are "0".
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_Photo, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_UploadPhoto, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_CapturePhoto, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_IdentityDocumentArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_IdentityDocumentAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_ScanDocument, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_Document, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_DocumentNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_Nationality, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_DateOfIssue, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_DateOfExpiry, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_GeneralInformationArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_GeneralInformationAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_Title, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_Gender, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_VisitorId, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_FirstName, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_LastName, Value = "1", AdditionalValue="1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_Patronymic, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_Company, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_DateOfBirth, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_LicensePlateNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_StreetAndNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_ZipCode, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_City, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_Country, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_PhoneNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_Email, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_Notes, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_DocumentArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_DocumentAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_NdaSigned, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_OtherDocsSigned, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_PersonalData_TermsOfUseSigned, Value = "1" },
                new ConfigurationSystem {Group = Group_Receptionists, Key = Key_PersonalData_VisitorPassArea, Value = "0"},
                new ConfigurationSystem {Group = Group_Receptionists, Key = Key_PersonalData_VisitorBadgeArea, Value = "0"},
                new ConfigurationSystem {Group = Group_Receptionists, Key = Key_PersonalData_Dashboard_Approve, Value = "primaryActions", AdditionalValue="0" },
                new ConfigurationSystem {Group = Group_Receptionists, Key = Key_PersonalData_Dashboard_Deny, Value = "primaryActions", AdditionalValue="1"},
                new ConfigurationSystem {Group = Group_Receptionists, Key = Key_PersonalData_Dashboard_AssignCard,Value = "primaryActions", AdditionalValue="2"},
                new ConfigurationSystem {Group = Group_Receptionists, Key = Key_PersonalData_Dashboard_Add, Value = "primaryActions", AdditionalValue="3"},
                new ConfigurationSystem {Group = Group_Receptionists, Key = Key_PersonalData_Dashboard_Edit, Value= "hiddenActions", AdditionalValue="0"},
                new ConfigurationSystem {Group = Group_Receptionists, Key = Key_PersonalData_Dashboard_AssignMobileAccess, Value = "secondaryActions", AdditionalValue="0"},
                new ConfigurationSystem {Group = Group_Receptionists, Key = Key_PersonalData_Dashboard_VisitorPass, Value = "secondaryActions", AdditionalValue="1"},
            });
        }

        /// <summary>
        /// Seeds the host group in three parts: personal-data fields, visit fields, then the host
        /// dashboard and pre-registration switches. Compared with the receptionist rows, photo
        /// capture, document scan, the document area and its header, and the three signed-document
        /// keys are "0".
        /// </summary>
        private static void FillHostData(ModelBuilder modelBuilder)
        {
            // Unlike FillVisit, this list has no Attendant, Arrival, Departure, Notes, card area
            // or DefaultVisitDuration rows for host.
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_Photo, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_UploadPhoto, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_CapturePhoto, Value = "0" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_IdentityDocumentArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_IdentityDocumentAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_ScanDocument, Value = "0" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_Document, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_DocumentNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_Nationality, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_DateOfIssue, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_DateOfExpiry, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_GeneralInformationArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_GeneralInformationAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_Title, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_Gender, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_VisitorId, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_FirstName, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_LastName, Value= "1", AdditionalValue="1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_Patronymic, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_Company, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_DateOfBirth, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_LicensePlateNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_StreetAndNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_ZipCode, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_City, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_Country, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_PhoneNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_Email, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_Notes, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_DocumentArea, Value = "0" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_DocumentAreaHeader, Value = "0" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_NdaSigned, Value = "0" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_OtherDocsSigned, Value = "0" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_PersonalData_TermsOfUseSigned, Value = "0" },

                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_CurrentVisitArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_CurrentVisitAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_AccessProfile, Value = "1", AdditionalValue="1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_Host, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_ExpectedArrival, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_ExpectedDeparture, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_NotedArrival, Value = "0" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_NotedDeparture, Value = "0" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_Location, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_Baggage, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_Reason, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_ExtendedDoorOpeningTimes, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_SentEmailToVisitor, Value = "0" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Visit_SentEmailToHostAboutCheckIn, Value = "0" },

                new ConfigurationSystem { Group = Group_Host, Key = Key_Host_Dashboard, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Host_PreRegistrationWithVisitorId, Value = "1" },
                new ConfigurationSystem { Group = Group_Host, Key = Key_Host_PreRegistrationWithoutVisitorId, Value = "1" },
            });
        }

        /// <summary>
        /// Seeds the receptionist visit rows. NotedArrival, NotedDeparture, CheckInWithoutCard and
        /// both email switches start as "0", DefaultVisitDuration as "8", and the rest as "1".
        /// </summary>
        private static void FillVisit(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_CurrentVisitArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_CurrentVisitAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_AccessProfile, Value = "1", AdditionalValue="1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_Host, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_ExpectedArrival, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_ExpectedDeparture, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_NotedArrival, Value = "0" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_NotedDeparture, Value = "0" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_Location, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_Baggage, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_Reason, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_ExtendedDoorOpeningTimes, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_Attendant, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_Arrival, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_Departure, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_Notes, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_VisitorCardsArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_VisitorCardsAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_VisitCheckInWithoutCard, Value = "0" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_ShowAllVisits, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_ShowListedCards, Value = "1" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_SentEmailToVisitor, Value = "0" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_SentEmailToHostAboutCheckIn, Value = "0" },
                new ConfigurationSystem { Group = Group_Receptionists, Key = Key_Visit_DefaultVisitDuration, Value = "8" },
            });
        }
        /// <summary>
        /// Seeds five visitor rows. Three start as "1" and the note title and note help start as
        /// "0".
        /// </summary>
        private static void FillSelfRegistrationAdvAuth(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorAdvAuthDialogEnabled, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorAdvAuthEnabled, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorAdvAuthQuestion, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorAdvAuthNoteTitle, Value = "0" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorAdvAuthNoteHelpKey, Value = "0" },
            });
        }

        /// <summary>
        /// Seeds the four scan-option rows under visitor, all with Value "1".
        /// </summary>
        private static void FillSelfRegistrationScanOption(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorScanOptionEnabled, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorScanOptionTitle, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorScanOptionScanBtnHelpText, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorScanOptionManualEnterHelpText, Value = "1" },
            });
        }

        /// <summary>
        /// Seeds the six check-in rows under visitor, all with Value "1".
        /// </summary>
        private static void FillSelfRegistrationCheckIn(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorCheckInCounterEnabledKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorCheckInCounterInfoKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorCheckInEnabled, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorCheckInHeaderKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorCheckInSelfEnabledKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorCheckInSelfInfoKey, Value = "1" },
            });
        }

        /// <summary>
        /// Seeds both the goodbye-page keys and the reception (welcome page) keys under visitor,
        /// seventeen rows in all, every one with Value "1". The three reception "enabled" rows for
        /// visitor, adv auth and blacklist also carry AdditionalValue "1".
        /// </summary>
        private static void FillSelfEndRegistration(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorGoodbyeEnabledKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorGoodbyeCalloutKey, Value= "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorGoodbyeBadgeReceptionKey, Value= "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorGoodbyeGoodDayKey, Value= "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorGoodbyeInfoKey, Value= "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorGoodbyeKey, Value= "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorGoodbyePrintoutReceptionKey, Value= "1" },

                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorReceptionAdvAuthCalloutKey, Value= "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorReceptionAdvAuthEnabledKey, Value= "1", AdditionalValue="1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorReceptionAdvAuthInfoKey, Value= "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorReceptionBlacklistEnabledKey, Value= "1" , AdditionalValue="1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorReceptionBlacklistCalloutKey, Value= "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorReceptionBlacklistInfoKey, Value= "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorReceptionVisitorEnabledKey, Value= "1" , AdditionalValue="1"},
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorReceptionCheckInCalloutKey, Value= "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorReceptionCheckInInfoKey, Value= "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key= Key_SelfRegistration_VisitorReceptionEnabledKey, Value= "1" },
            });
        }

        /// <summary>
        /// Seeds four visitor rows, all "1". The last row reuses the personal-data capture key and
        /// is the visitor counterpart of the receptionist "1" and host "0" rows for that key.
        /// </summary>
        private static void FillSelfCapturePhoto(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorCapturePhotoEnabledKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorCapturePhotoHeaderKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorCapturePhotoNextButtonHoverKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_CapturePhoto, Value = "1" },
            });
        }

        /// <summary>
        /// Seeds the eleven NDA rows under visitor, all with Value "1".
        /// </summary>
        private static void FillSelfSignNda(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorNDAEnabledKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorNDADialogEnabledKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorNDAHeaderHelpKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorNDAHeaderKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorNDANextButtonHoverKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorNDANoteHelpKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorNDANoteTitleKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorNDASigningHeaderKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorNDAHeaderLinkKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorNDASignatureKey, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_SelfRegistration_VisitorNDAUseSignaturePadKey, Value = "1" },
            });
        }

        /// <summary>
        /// Seeds the visitor group in blocks: registration and welcome switches, identity-document
        /// fields, general and contact fields, a few visit fields, and finally the document area
        /// and VisitorHost. All are "1" except VisitorHost, which is "0".
        /// </summary>
        private static void FillVisitor(ModelBuilder modelBuilder)
        {
            // LastName again carries AdditionalValue "1". AccessProfile here has none, unlike its
            // receptionist and host rows.
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visitor_RegistrationWithVisitorId, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visitor_RegistrationWithoutVisitorId, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visitor_Welcome, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visitor_EnterYourVisitorId, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visitor_NeedHelp, Value = "1" },

                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_IdentityDocumentArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_IdentityDocumentAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_ScanDocument, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_Document, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_DocumentNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_AcceptTermsOfUse, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_Nationality, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_DateOfIssue, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_DateOfExpiry, Value = "1" },

                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_GeneralInformationArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_GeneralInformationAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_Title, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_Gender, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_VisitorId, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_FirstName, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_LastName, Value= "1", AdditionalValue="1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_Patronymic, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_Company, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_DateOfBirth, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_LicensePlateNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_StreetAndNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_ZipCode, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_City, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_Country, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_ContactInformationArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_ContactInformationAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_PhoneNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_Email, Value = "1" },
                
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visit_CurrentVisitArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visit_CurrentVisitAreaHeader, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visit_Reason, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visit_Baggage, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visit_ExpectedDeparture, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visit_AccessProfile, Value = "1" },

                new ConfigurationSystem { Group = Group_Visitor, Key = Key_PersonalData_DocumentArea, Value = "1" },
                new ConfigurationSystem { Group = Group_Visitor, Key = Key_Visit_VisitorHost, Value = "0" },
            });
        }
        
        /// <summary>
        /// Seeds the six installer on-boarding rows under general, all with Value "1".
        /// </summary>
        private static void FillInstallerOnBoarding(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = Group_General, Key = Key_Ixdalin_Installer_CompanyName, Value = "1" },
                new ConfigurationSystem { Group = Group_General, Key = Key_Ixdalin_Installer_FirstName, Value = "1" },
                new ConfigurationSystem { Group = Group_General, Key = Key_Ixdalin_Installer_LastName, Value = "1" },
                new ConfigurationSystem { Group = Group_General, Key = Key_Ixdalin_Installer_Email, Value = "1" },
                new ConfigurationSystem { Group = Group_General, Key = Key_Ixdalin_Installer_PhoneNumber, Value = "1" },
                new ConfigurationSystem { Group = Group_General, Key = Key_Ixdalin_Installer_Notes, Value = "1" },
            });
        }

        /// <summary>
        /// Seeds one EmailTemplate for each of five EmailTemplateType values, each with a default
        /// English subject and a fixed id.
        /// </summary>
        private static void FillEmailTemplate(ModelBuilder modelBuilder)
        {
            // The ids are literals so HasData sees the same keys on every model build. A
            // Guid.NewGuid() here would make each new migration delete and reinsert these rows.
            Guid MobileAccessInvitationGuid = Guid.Parse("972b28c7-e7a4-4500-9667-c24f6a808123");
            Guid SetupAccessInvitationGuid = Guid.Parse("415dcd07-5419-4f83-a8a3-60820f6c9d89"); ;
            Guid VisitInvitationGuid = Guid.Parse("a7e36c8d-df18-4d4b-b06b-6dd04342df37"); ;
            Guid VisitorArrivalGuid = Guid.Parse("753bd024-72f8-4551-abe9-2a15081d6fe1"); ;
            Guid VisitorCardOverdueGuid = Guid.Parse("0cda9f4a-5794-41e0-87a5-c32eeb7e27ea"); ;
            modelBuilder.Entity<EmailTemplate>().HasData(new[]
            {
                new EmailTemplate { 
                    // Only the id, subject and type are set; every other EmailTemplate property
                    // keeps its default value in the seeded row.
                    EmailTemplateID = MobileAccessInvitationGuid,
                    Subject = "Mobile Access invitation",
                    EmailTemplateTypeID = EmailTemplateType.MobileAccessInvitation
                },
                new EmailTemplate {
                    EmailTemplateID = SetupAccessInvitationGuid,
                    Subject = "Setup Access invitation",
                    EmailTemplateTypeID = EmailTemplateType.SetupAccessInvitation
                },
                new EmailTemplate {
                    EmailTemplateID = VisitInvitationGuid,
                    Subject = "Visit invitation",
                    EmailTemplateTypeID = EmailTemplateType.VisitInvitation
                },
                new EmailTemplate {
                    EmailTemplateID = VisitorArrivalGuid,
                    Subject = "Visitor arrival",
                    EmailTemplateTypeID = EmailTemplateType.VisitorArrival
                },
                new EmailTemplate {
                    EmailTemplateID = VisitorCardOverdueGuid,
                    Subject = "Visitor card overdue",
                    EmailTemplateTypeID = EmailTemplateType.VisitorCardOverdue
                },
            });
        }
        /// <summary>
        /// Seeds the pending-cards Notification row with IsEnable set to false, so it starts
        /// disabled until stored data changes it.
        /// </summary>
        private static void FillNotification(ModelBuilder modelBuilder) 
        {
            // The type is written with its Models prefix; the same id constant is used here and in
            // NotificationTypes_PendingCards, so code comparing against that field matches this
            // row.
            modelBuilder.Entity<Models.Notification>().HasData(new[]
           {
                new Models.Notification { NotificationID = NotificationTypes_PendingCards, IsEnable = false },
           });
        }
    }
}
