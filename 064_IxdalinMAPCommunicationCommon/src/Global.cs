/*
 * Declares the numeric vocabulary of the MAP panel messages: command codes, the reply codes that
 * have no command member, event message codes, and the small condition, status, result and error
 * values that travel with them, plus configuration parameter indexes. Nothing here executes; each
 * enum's underlying type fixes the width of its values, with command, reply and event codes as
 * ushort and most per-message values as byte. Many enums add alias members that reuse an existing
 * value, so callers can use the term a particular command or state machine uses. An alias is the
 * same number, not a separate code.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Every value is explicit and the members are not in numeric order. Two members, 32902 and
    /// 32903, exceed 255, so the values would not fit a byte. No command value falls in 1 to 79,
    /// 177 to 182 or 200 to 254, where the event codes are, and none equals 120, 124 or 140 from
    /// CommandResponseTypes. New command codes have to stay clear of all of those.
    /// </summary>
    public enum CommandTypes : ushort
    {
        BlockPoint = 80,
        ConstructionMode = 81,
        NetworkConfiguration = 82,
        Reset = 83,
        BypassPoint = 84,
        ChangeOutputState = 85,
        Arm = 86,
        InternalProgram = 87,
        MonitorUserControllable = 88,
        AreaWatchMode = 89,
        WalkTest = 90,
        MaintenanceMode = 91,
        TestBattery = 92,
        ControlBattery = 93,
        SetPeripheralBusDeviceOperatingState = 94,
        LSNGatewayDiscovery = 95,
        CommunicatorTest = 96,
        SetSystemTime = 97,
        ResetPersistentData = 98,
        ConfigFileTransferComplete = 99,
        SoftwareFileTransferComplete = 100,
        Reboot = 101,
        Heartbeat = 102,
        SetSystemUserPasscode = 103,
        GetSystemUserState = 104,
        SetSystemUserState = 105,
        GetSystemUserPasscode = 106,
        ClearEventMemory = 107,
        TestAlarmRequest = 108,
        RequestSimPinStatus = 109,
        SilentAllEvents = 110,
        RequestRsaKeySize = 111,
        RequestPointStatus = 112,
        RequestOutputStatus = 113,
        RequestAreaStatus = 114,
        RequestDeviceStatus = 115,
        RequestPendingAlarmStatus = 116,
        RequestBDBDeviceInformation = 117,
        AuthenticatePasscode = 118,
        SendPassphrase = 119,
        ResendPublicKey = 121,
        AuthenticatePublicKey = 122,
        RequestPanelSerialNumber = 123,
        RequestArmingDeviceStatus = 125,
        RequestBlockStatus = 126,
        RequestBypassStatus = 127,
        ConfigUpdateRequest = 128,
        SoftwareUpdateRequest = 129,
        ConfigOverallMD5Request = 130,
        ExecutableOverallMD5Request = 131,
        LibraryOverallMD5Request = 132,
        RequestPanelFirmwareNumber = 141,
        ConfigUpdateCompleteResponse = 32902,
        SoftwareUpdateCompleteResponse = 32903,
        RequestCurrentConfigPath = 137,
        RequestSystemTime = 136,
        LSNDiagnosticRequest = 138,
        CancelLSNDiagnosticCommand = 139,
        FileTransferRequest = 142,
        RequestUserDatabaseSizeThresholdValue = 143,
        AuthenticatePasscodeDialup = 175,
        FileTransferCompleteCommand = 156,
        FileReadRequest = 157,
        DebugDiagnosticsRequest = 158,
        RequestDeactivateStatus = 159,
        UserDatabaseConnectionRequest = 160,
        RequestPanelStatus = 161,
        HistoryDatabaseConnectionRequest = 162,
        RequestBusyStatus = 163,
        LanguageDatabaseConnectionRequest = 164,
        ReportingFormatDatabaseConnectionRequest = 166,
        SetHeartbeatPeriod = 176,
        RequestMapPanelType = 183,

        // The database a DatabaseConnection reply answers is named by the request code that asked
        // for it.
        UserDatabase = UserDatabaseConnectionRequest,
        HistoryDatabase = HistoryDatabaseConnectionRequest,
        LanguageDatabase = LanguageDatabaseConnectionRequest,
        ReportingFormatDatabase = ReportingFormatDatabaseConnectionRequest,
    }

    /// <summary>
    /// PublicKey shares 119 with CommandTypes.SendPassphrase, while 120, 124 and 140 fill gaps in
    /// the command numbering. Because these are separate enum types, the two sets can overlap
    /// without a compile error, so a number only has meaning together with the enum it is read as.
    /// </summary>
    public enum CommandResponseTypes : ushort
    {
        PassphraseError = 120,
        CallbackNow = 124,
        PublicKey = 119,
        LSNDiagnosticStatus = 140,
    }

    /// <summary>
    /// Event codes fall in three bands: 1 to 79, with 33 and 68 unused; 177 to 182; and 200 to 254,
    /// with 201 and 208 unused. No event value equals a CommandTypes or CommandResponseTypes value,
    /// and new event codes must keep it that way. The largest value, 254, would still fit a byte
    /// even though the type is ushort.
    /// </summary>
    public enum EventMessageTypes : ushort
    {
        WatchPoint = 1,
        TroublePoint = 2,
        SupervisoryPoint = 3,
        AlarmPoint = 4,
        AlarmExitError = 5,
        AlarmHoldUpPoint = 6,
        AlarmDuress = 7,
        AlarmVerifiedPoint = 8,
        AlarmUnverifiedPoint = 9,
        TamperTroublePoint = 10,
        TamperSupervisoryPoint = 11,
        TamperAlarmPoint = 12,
        TamperDevice = 13,
        MissingTroublePoint = 14,
        MissingSupervisoryPoint = 15,
        MissingAlarmPoint = 16,
        MissingDevice = 17,
        PointInactivity = 18,
        MonitorNotUserControllablePoint = 19,
        MonitorUserControllablePoint = 20,
        Bypass = 21,
        BlockedPoint = 22,
        ArmingStateChange = 23,
        ExitDelay = 24,
        EntryDelay = 25,
        Opening = 26,
        Closing = 27,
        InternalProgram = 28,
        ResetGroup = 29,
        WalkTest = 30,
        WalkTestPoint = 31,
        MaintenanceMode = 32,
        User = 34,
        UserCodeTamper = 35,
        AlarmReportCommFailure = 36,
        CommunicationFailure = 37,
        LogApproachingFull = 38,
        SummaryAlarm = 39,
        SummaryTrouble = 40,
        SummaryTamper = 41,
        SummaryMissing = 42,
        SummaryFireAlarm = 43,
        SummaryFireVerifiedAlarm = 44,
        SummaryFireTrouble = 45,
        SummaryFireSupervisory = 46,
        SummaryIntrusionAlarm = 47,
        SummaryIntrusionVerified = 48,
        SummaryIntrusionTrouble = 49,
        SummaryIntrusionTamper = 50,
        SummaryIntrusionMissing = 51,
        SummaryPanelAlarm = 52,
        SummaryPanelTrouble = 53,
        SummaryPanelTamper = 54,
        SummaryPanelMissing = 55,
        SummaryPanelFireAlarm = 56,
        SummaryPanelFirePointTrouble = 57,
        SummaryPanelFireSupervisory = 58,
        SummaryPanelIntrusionAlarm = 59,
        SummaryPanelIntrusionTrouble = 60,
        SummaryPanelIntrusionTamper = 61,
        SummaryPanelIntrusionMissing = 62,
        SummaryPanelCommFailure = 63,
        SummaryPanelUserCodeTamper = 64,
        OutputState = 65,
        TroubleDevice = 66,
        CommunicationPathFailure = 69,
        WatchModeArea = 70,
        MonitorModeArea = 71,
        BatteryTest = 72,
        ArmingDeviceStateChange = 73,
        IntrusionPointAntimask = 74,
        IntrusionInternalAlarm = 75,
        TamperInternalAlarm = 76,
        TroubleInternal = 77,
        ACFailedOrMainsFailed = 78,
        AlarmDevice = 79,
        /// <summary>
        /// This member is listed after 79 but has the value 67, filling a gap in the first band.
        /// Its place in the list has no effect because every value in this enum is explicit.
        /// </summary>
        DeactivateDevice = 67,
        /// <summary>
        /// Codes 177 to 182 sit between CommandTypes.SetHeartbeatPeriod (176) and
        /// RequestMapPanelType (183), so none of them collides with a command code.
        /// </summary>
        InternalFireTrouble = 177,
        ExternalFireTrouble = 178,
        InternalFireAlarm = 179,
        ExternalFireAlarm = 180,
        PanelBusyReport = 181,
        ManufactureLoggedStatus = 182,
        /// <summary>The bypass event under the name the state machine uses.</summary>
        BypassOrIsolation = Bypass,
        /// <summary>The output state event (condition 1 off, 2 on) under the name the state machine uses.</summary>
        AcknowledgeCommand = OutputState,
        /// <summary>
        /// Other events the MAP interface's state machine (016) handles. Their codes are not in the code; they are
        /// numbered from 200 on, beyond every command and reply code, because the real-time socket tells an
        /// event from a reply by whether its code is an event code.
        /// </summary>
        A = 200,
        AlarmReset = 202,
        AreaPartlyArmed = 203,
        ArmingCompleted = 204,
        B = 205,
        BatteryLowOrBatteryFailed = 206,
        BeginProgramming = 207,
        BypassResetAll = 209,
        BypassesSet = 210,
        C = 211,
        Comm = 212,
        CommFault = 213,
        CubicleClosed = 214,
        D = 215,
        DeviceAdded = 216,
        DeviceLost = 217,
        DeviceRemoved = 218,
        DisableOrInactivate = 219,
        DuressOrPanic = 220,
        EndProgramming = 221,
        EnterService = 222,
        FaultActuationPoint = 223,
        FaultIdentificationFire = 224,
        FinalDelayStarted = 225,
        Fire = 226,
        ForceArm = 227,
        HoldUpOrPanic = 228,
        InternalAlarm = 229,
        Isolate = 230,
        L = 231,
        LeaveService = 232,
        LineUp = 233,
        LoopShortcut = 234,
        Normal = 235,
        P = 236,
        PanelReset = 237,
        PowerSave = 238,
        Q = 239,
        R = 240,
        ReadyToArm = 241,
        RemoteFault = 242,
        Reset = 243,
        SabotageCubiclePanel = 244,
        SabotageInternal = 245,
        SummerTime = 246,
        SystemEvent = 247,
        T = 248,
        Trouble = 249,
        U = 250,
        Unknown = 251,
        VoltageLow = 252,
        X = 253,
        Z = 254,
    }
    /// <summary>
    /// These opening outcomes run from 0 to 3. A byte cast to this enum from received data can
    /// still hold a value with no named member, since C# does not check the range on a cast.
    /// </summary>
    public enum AreaOpeningConditionTypes : byte
    {
        Opening = 0,
        OpeningEarly = 1,
        FailedToOpen = 2,
        OpeningLate = 3
    }

    /// <summary>
    /// Closing outcomes run from 0 to 5, and the same unchecked-cast rule applies as for the
    /// opening conditions.
    /// </summary>
    public enum AreaClosingConditionTypes : byte
    {
        Closing = 0,
        PreClosingWarning = 1,
        ClosingExtended = 2,
        ClosingEarly = 3,
        FailedToClose = 4,
        ClosingLate = 5
    }

    public enum AckTypes : byte
    {
        Failed = 0,
        Successful = 1,

        /// <summary>
        /// DNAK and ACK are the same numbers as Failed and Successful. Because alias members share
        /// values, Enum.ToString on such a value may return either name. Listing an alias and its
        /// original as case labels in one switch does not compile. This holds for every alias in
        /// this file.
        /// </summary>
        DNAK = Failed,
        ACK = Successful
    }

    public enum ActiveStateTypes : byte
    {
        NotActive = 0,
        Active = 1
    }
    /// <summary>
    /// Only two values exist here, 0 and 1, and every later member is an alias. For example, On,
    /// Bypass and ConditionTypeContactsBlocked all equal 1 and compare equal to Active.
    /// </summary>
    public enum ConditionTypes : byte
    {
        Restored = 0,
        Active = 1,

        // Set (1) and clear (0) under the names the bypass and block commands use.
        Off = Restored,
        On = Active,
        UnBypass = Restored,
        Bypass = Active,
        ConditionTypeContactsDeblocked = Restored,
        ConditionTypeContactsBlocked = Active,
        ConditionTypeContactsNotBypassed = Restored,
        ConditionTypeContactsBypassed = Active
    }

    public enum DeactivateConditionTypes : byte
    {
        Deactivated = 0,
        Activated = 1
    }

    /// <summary>
    /// From 1 to 6, All, Partial and Custom each take a Delay value followed by an Instant value.
    /// Values 7 to 9 give their DelayZero variants in the same order; for example,
    /// PartialArmInstant is 4 and PartialArmDelayZero is 8.
    /// </summary>
    public enum ArmConditionTypes : byte
    {
        Disarm = 0,
        AllArmDelay = 1,
        AllArmInstant = 2,
        PartialArmDelay = 3,
        PartialArmInstant = 4,
        CustomArmDelay = 5,
        CustomArmInstant = 6,
        AllArmDelayZero = 7,
        PartialArmDelayZero = 8,
        CustomArmDelayZero = 9,

        /// <summary>
        /// Disarmed is an alias of Disarm, so both read as 0.
        /// </summary>
        Disarmed = Disarm,
        /// <summary>
        /// Full arming: all areas, with the exit delay.
        /// </summary>
        Full = AllArmDelay
    }

    public enum EntryDelayConditionTypes : byte
    {
        Restored = 0,
        StartedWithoutPendingAlarm = 1,
        StartedWithPendingAlarm = 2
    }
    /// <summary>
    /// Both 1 and 2 mean success, so a test for success has to accept either value rather than
    /// compare against only one.
    /// </summary>
    public enum ConfigUpdateCompleteTypes : byte
    {
        Failed = 0,
        SuccessRebootRequired = 1,
        SuccessNoRebootRequired = 2,
        IgnoredPanelArmed = 3
    }

    /// <summary>
    /// Only 0x01 grants the update. The values 0x00 and 0x02 to 0x04 are all rejections, and the
    /// last three also carry a reason.
    /// </summary>
    public enum FileUpdateResponseTypes : byte
    {
        Rejected = 0x00,
        Granted = 0x01,
        RejectedPanelArmed = 0x02,
        RejectedPanelBusy = 0x03,
        RejectedNotAuthorized = 0x04
    }

    public enum FileReadStatusTypes : byte
    {
        Failed = 0x00,
        Success = 0x01,
        TooLarge = 0x02,
    }

    /// <summary>
    /// Denied is an alias of NotGranted (0x00), so 0x01 is the only granting value.
    /// </summary>
    public enum DatabaseConnectionTypes : byte
    {
        NotGranted = 0x00,
        Granted = 0x01,

        Denied = NotGranted
    }
    /// <summary>
    /// No member has the value 0, and the values run from 1 to 27 without gaps. Implicit numbering
    /// gives 2 to 19, 21 to 24 and 26 to 27, and the explicit 20 and 25 match what counting would
    /// give anyway. Inserting a member before VisibleNumberofDigitsofUserIDcannotbeZero would push
    /// EndUserMustAuthorizeThisUseratControlCentre up to 20, a duplicate of the pinned value, so
    /// new codes belong at the end.
    /// </summary>
    public enum AuthenticationErrorCodeTypes : byte
    {
        UserIDLengthZero = 1,
        UserIDLengthExceeded,
        PasscodeLengthZero,
        PasscodeLengthExceeded,
        UserAlreadyLoggedIn,
        PasscodeNotFound,
        UserDatabaseOperationFailed,
        PanelStartupIncompleteTryLater,
        TooManyInvalidLoginAttempts,
        OperationFailedRPSProgrammingUserInfo,
        UserDatabaseEmpty,
        UserExpiredorNotActivated,
        PasscodeNotNumeric,
        PasscodeNotUnique,
        UserNoLongerExists,
        UserDatabaseAlreadyLocked,
        InvalidLogin,
        NotAuthorized,
        EndUserMustAuthorizeThisUseratControlCentre,
        VisibleNumberofDigitsofUserIDcannotbeZero = 20,
        VisibleDigitsExceeded,
        InvalidTimeModelID,
        NoModelAssignedForDay,
        InvalidUserType,
        Anareaisarmedinpanel = 25,
        UserLoginnotallowedatthistimeTrylater = 26,
        LogInFailedReasonUnknown = 27,

    }

    public enum ConfigurationParameterTypes
    {
        Boolean = 0,
        Text,
        Integer
    }

    /// <summary>
    /// All 51 members take implicit values from 0 to 50 in declaration order; for example,
    /// PasscodeLength is 25 and PasscodeBeDifferentThanPrevPasscode is 50. The region lines are not
    /// members. Reordering or inserting a member renumbers every member after it.
    /// </summary>
    public enum ConfigurationParameters
    {
        #region User Settings
        AuthorizReqForRPS = 0,
        AuthorizReqForBIS,
        AuthorizReqForManufacturer,
        AuthorizReqForDefaultInstaller,
        AuthorizReqForNonDefaultInstaller,
        AuthorizReqForEnd,
        AuthorizReqForBlockLock,
        AuthorizReqForAccessOnly,
        RPSAccessOnlyInStandbyMode,
        BISAccessOnlyInStandbyMode,
        DefaultInstallerAccessOnlyInStandbyMode,
        NonDefaultAccessOnlyInStandbyMode,
        RPSDefaultFirstName,
        RPSDefaultLastName,
        BISDefaultFirstName,
        BISDefaultLastName,
        ManufacturerDefaultFirstName,
        ManufacturerDefaultLastName,
        DefaultInstallerDefaultFirstName,
        DefaultInstallerDefaultLastName,
        NonDefaultInstallerDefaultFirstName,
        EndDefaultFirstName,
        BlockLockDefaultFirstName,
        AccessOnlyDefaultFirstName,
        ChangePasscodeOnNextLogIn,
        PasscodeLength,
        UserIDVisibleDigits,
        SystemLanguage,
        MaxRPS,
        MaxBIS,
        MaxDefaultInstaller,
        MaxManufacturer,
        MaxNonDefaultInstaller,
        MaxEnd,
        MaxBlockLock,
        MaxAccessOnly,
        MaxNumberOfUsersOnSystem,
        BISProvideHasAccSysOpt,
        RPSProvideHasAccSysOpt,
        ManufacturerProvideHasAccSysOpt,
        DefaultInstallerProvideHasAccSysOpt,
        NonDefaultInstallerProvideHasAccSysOpt,
        EndProvideHasAccSysOpt,
        BlockLockProvideHasAccSysOpt,
        AccessProvideHasAccSysOpt,
        CanGenerateDuressPasscode,
        CanSendDuressEvent,
        CanProvideGuardDisarmTimeOpt,
        CanAddDeleteRegardlessOfLevel,
        CanChangeStatePasscodeDefaultInstaller,
        PasscodeBeDifferentThanPrevPasscode,
        #endregion
    }

    public enum ConfigurationWrittenTypes : byte
    {
        NoConfigurationWritten = 0,
        ConfigurationWritten = 1,
    }
}
