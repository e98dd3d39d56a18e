using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// The real-time socket: commands to the panel, and the panel's replies and events decoded
    /// into typed events. Framing as in <see cref="Packet"/>. A command goes out with its
    /// <see cref="CommandTypes"/> code; the panel answers with the same code and the message-class
    /// bit (0x8000) set, and sends its unsolicited events as 0x8000 | <see cref="EventMessageTypes"/>.
    /// Payload fields, in order (SIID = 8 bytes as Convert.SiidToByteArray writes it, text = UTF-8
    /// ended by a zero byte, time = ushort year, then month, day, hour, minute, second bytes):
    /// <code>
    /// commands
    ///   AuthenticatePasscode 118        text userID, text passcode [, text responsePhrase (callback)]
    ///   AuthenticatePasscodeDialup 175  text userID, text passcode, text phoneCheck, text phoneExtension
    ///   SetHeartbeatPeriod              uint seconds
    ///   SetSystemTime                   time
    ///   Arm, AreaWatchMode, MaintenanceMode, MonitorUserControllable   condition, SIID area
    ///   BlockPoint, BypassPoint, WalkTest                              condition, SIID area, SIID point
    ///   ConstructionMode, ControlBattery, ChangeOutputState, LSNGatewayDiscovery,
    ///   SetPeripheralBusDeviceOperatingState                           condition/action/pattern, SIID
    ///   InternalProgram                 condition, SIID area, byte number
    ///   Reset                           SIID area, SIID point
    ///   Request...Status, ClearEventMemory, TestAlarmRequest, TestBattery, CommunicatorTest   SIID
    ///   Get/SetSystemUserState/Passcode userType [, state | text passcode]
    ///   Heartbeat, Reboot, ResetPersistentData, RequestPanelStatus, RequestBusyStatus,
    ///   RequestSystemTime, RequestCurrentConfigPath, ...DatabaseConnectionRequest   (no payload)
    ///   FileReadRequest                 text path
    /// replies (code of the command)
    ///   AuthenticatePasscode(Dialup)    ack, error code
    ///   RequestPanelStatus, RequestBusyStatus   status
    ///   RequestPointStatus              SIID, physical, logical, modifier, activity, days since activity, walk-test advise
    ///   RequestOutputStatus             SIID, physical, logical, modifier, pattern
    ///   RequestDeviceStatus             SIID, physical, logical, modifier, operating state
    ///   RequestArmingDeviceStatus       SIID, physical, logical, modifier, arming state
    ///   RequestAreaStatus               SIID, arming, ready-to-arm, entry/exit, arm request, alarm,
    ///                                   bypassed count, area mode, ushort internal programs (bit n = n+1), int summary
    ///   RequestDeactivateStatus         SIID, condition
    ///   RequestSimPinStatus             SIID, pin state, GPRS, inserted, signal quality
    ///   TestAlarmRequest                SIID, status
    ///   RequestBlockStatus              block id, SIID area, SIID point...
    ///   RequestBypassStatus             bypass id, SIID area, (SIID point, bypass type)...
    ///   RequestSystemTime               time
    ///   GetSystemUserState              userType, state
    ///   GetSystemUserPasscode           userType, ack, text passcode
    ///   SetSystemUserState/Passcode     userType, ack
    ///   ...DatabaseConnectionRequest    connection type, text random key
    ///   Heartbeat, SetHeartbeatPeriod   (no payload)
    ///   Reboot, ConfigUpdateComplete(134), SoftwareUpdateComplete(135)   type [, text reason]
    ///   RequestCurrentConfigPath, RequestPanelFirmwareNumber, RequestMapPanelType, RequestRsaKeySize   text
    ///   RequestPanelSerialNumber, PublicKey(119)   bytes
    ///   ConfigUpdateRequest, SoftwareUpdateRequest, FileTransferRequest, DebugDiagnosticsRequest   response type, text path
    ///   Config/Executable/LibraryOverallMD5Request   hash bytes
    ///   FileReadRequest                 status, bytes;  LSNDiagnosticRequest   SIID, short status, bytes
    ///   LSNDiagnosticStatus(140)        SIID, bytes; PassphraseError(120)   type; CallbackNow(124)   text
    ///   NetworkConfiguration            text ip, gateway, net mask, host name [, preferred DNS, alternate DNS]
    ///   RequestUserDatabaseSizeThresholdValue, RequestBDBDeviceInformation   raw packet
    /// events
    ///   ArmingStateChange               arming state, ready-to-arm, SIID area
    ///   InternalProgram                 condition, SIID area, byte number
    ///   User                            condition, text user ID
    ///   AlarmReportCommFailure, CommunicationFailure, CommunicationPathFailure   condition, text destination
    ///   Opening, Closing                condition, SIID area, text user UUID
    ///   PanelBusyReport                 busy status
    ///   any other                       condition [, SIID [, SIID]]
    /// </code>
    /// </summary>
    public class RTSocket : PacketProtocol
    {
        #region Delegates

        public delegate void EventMessageTwoSiidReceivedHandler(object sender, EventMessageTwoSiidReceivedEventArgs e);
        public delegate void EventMessageOneSiidReceivedHandler(object sender, EventMessageOneSiidReceivedEventArgs e);
        public delegate void EventMessageNoSiidReceivedHandler(object sender, EventMessageNoSiidReceivedEventArgs e);
        public delegate void ArmingStateChangeReceivedHandler(object sender, ArmingStateChangeReceivedEventArgs e);
        public delegate void AreaEventReceivedHandler(object sender, AreaEventReceivedEventArgs e);
        public delegate void InternalProgramReceivedHandler(object sender, InternalProgramReceivedEventArgs e);
        public delegate void UserEventReceivedHandler(object sender, UserEventReceivedEventArgs e);
        public delegate void CommEventReceivedHandler(object sender, CommEventReceivedEventArgs e);
        public delegate void PointStatusReceivedHandler(object sender, PointStatusReceivedEventArgs e);
        public delegate void PanelStatusReceivedHandler(object sender, PanelStatusReceivedEventArgs e);
        public delegate void BusyStatusReceivedHandler(object sender, BusyStatusReceivedEventArgs e);
        public delegate void OutputStatusReceivedHandler(object sender, OutputStatusReceivedEventArgs e);
        public delegate void AreaStatusReceivedHandler(object sender, AreaStatusReceivedEventArgs e);
        public delegate void DeviceStatusReceivedHandler(object sender, DeviceStatusReceivedEventArgs e);
        public delegate void DeactivateStatusReceivedHandler(object sender, DeactivateStatusReceivedEventArgs e);
        public delegate void DeviceBDBInformationReceivedHandler(object sender, PacketReceivedEventArgs e);
        public delegate void ArmingDeviceStatusReceivedHandler(object sender, ArmingDeviceStatusReceivedEventArgs e);
        public delegate void BlockStatusReceivedHandler(object sender, BlockStatusReceivedEventArgs e);
        public delegate void UserDatabaseSizeThresholdValueReceivedHandler(object sender, PacketReceivedEventArgs e);
        public delegate void BypassStatusReceivedHandler(object sender, BypassStatusReceivedEventArgs e);
        public delegate void SystemTimeReceivedHandler(object sender, SystemTimeReceivedEventArgs e);
        public delegate void AuthenticationResponseReceivedHandler(object sender, AuthenticationResponseReceivedEventArgs e);
        public delegate void PublicKeyResponseReceivedHandler(object sender, PublicKeyResponseReceivedEventArgs e);
        public delegate void PassphraseResponseReceivedHandler(object sender, PassphraseResponseReceivedEventArgs e);
        public delegate void SerialNumberReceivedHandler(object sender, SerialNumberReceivedEventArgs e);
        public delegate void FirmwareNumberReceivedHandler(object sender, FirmwareNumberReceivedEventArgs e);
        public delegate void RSAkeySizeReceivedHandler(object sender, RsaKeySizeReceivedEventArgs e);
        public delegate void MapPanelTypeReceivedHandler(object sender, MapPanelTypeReceivedEventArgs e);
        public delegate void CallbackNowReceivedHandler(object sender, CallbackNowReceivedEventArgs e);
        public delegate void ConfigPathReceivedHandler(object sender, ConfigPathReceivedEventArgs e);
        public delegate void FileUpdateResponseReceivedHandler(object sender, FileUpdateResponseReceivedEventArgs e);
        public delegate void ConfigUpdateCompleteReceivedHandler(object sender, ConfigUpdateCompleteReceivedEventArgs e);
        public delegate void SoftwareUpdateCompleteReceivedHandler(object sender, SoftwareUpdateCompleteReceivedEventArgs e);
        public delegate void MD5SumReceivedHandler(object sender, MD5SumReceivedEventArgs e);
        public delegate void DatabaseConnectionReceivedHandler(object sender, DatabaseConnectionReceivedEventArgs e);
        public delegate void LSNDiagnosticDataReceivedHandler(object sender, LSNDiagnosticDataReceivedEventArgs e);
        public delegate void LSNDiagnosticStatusReceivedHandler(object sender, LSNDiagnosticStatusReceivedEventArgs e);
        public delegate void NetworkConfigurationReceivedHandler(object sender, NetworkConfigurationReceivedEventArgs e);
        public delegate void HeartbeatResponseReceivedHandler(object sender, EventArgs e);
        public delegate void SetHeartbeatPeriodResponseReceivedHandler(object sender, EventArgs e);
        public delegate void SystemUserPasscodeReceivedHandler(object sender, SystemUserPasscodeReceivedEventArgs e);
        public delegate void SetSystemUserPasscodeResponseReceivedHandler(object sender, SystemUserResponseReceivedEventArgs e);
        public delegate void SystemUserStateReceivedHandler(object sender, SystemUserStateReceivedEventArgs e);
        public delegate void SetSystemUserStateResponseReceivedHandler(object sender, SystemUserResponseReceivedEventArgs e);
        public delegate void FileTransferResponseReceivedHandler(object sender, FileUpdateResponseReceivedEventArgs e);
        public delegate void RebootResponseReceivedHandler(object sender, RebootResponseReceivedEventArgs e);
        public delegate void FileReadResponseReceivedHandler(object sender, FileReadResponseReceivedEventArgs e);
        public delegate void DebugDiagnosticsResponseReceivedHandler(object sender, FileUpdateResponseReceivedEventArgs e);
        public delegate void ConfigStatusUpdateFailedReceivedHandler(object sender, FileUpdateResponseTypes e);
        public delegate void TestAlarmRequestStatusReceivedHandler(object sender, TestAlarmRequestStatusReceivedEventArgs e);
        public delegate void SimPinStatusReceivedHandler(object sender, SimPinStatusReceivedEventArgs e);

        #endregion

        #region Events

        public event EventMessageTwoSiidReceivedHandler EventMessageTwoSiidReceived;
        public event EventMessageOneSiidReceivedHandler EventMessageOneSiidReceived;
        public event EventMessageNoSiidReceivedHandler EventMessageNoSiidReceived;
        public event ArmingStateChangeReceivedHandler ArmingStateChangeReceived;
        public event AreaEventReceivedHandler AreaEventReceived;
        public event InternalProgramReceivedHandler InternalProgramReceived;
        public event UserEventReceivedHandler UserEventReceived;
        public event CommEventReceivedHandler CommEventReceived;
        public event PointStatusReceivedHandler PointStatusReceived;
        public event PanelStatusReceivedHandler PanelStatusReceived;
        public event BusyStatusReceivedHandler BusyStatusReceived;
        public event OutputStatusReceivedHandler OutputStatusReceived;
        public event AreaStatusReceivedHandler AreaStatusReceived;
        public event DeviceStatusReceivedHandler DeviceStatusReceived;
        public event DeactivateStatusReceivedHandler DeactivateStatusReceived;
        public event DeviceBDBInformationReceivedHandler DeviceBDBInformationReceived;
        public event ArmingDeviceStatusReceivedHandler ArmingDeviceStatusReceived;
        public event BlockStatusReceivedHandler BlockStatusReceived;
        public event UserDatabaseSizeThresholdValueReceivedHandler UserDatabaseSizeThresholdValueReceived;
        public event BypassStatusReceivedHandler BypassStatusReceived;
        public event SystemTimeReceivedHandler SystemTimeReceived;
        public event AuthenticationResponseReceivedHandler AuthenticationResponseReceived;
        public event PublicKeyResponseReceivedHandler PublicKeyResponseReceived;
        public event PassphraseResponseReceivedHandler PassphraseResponseReceived;
        public event SerialNumberReceivedHandler SerialNumberReceived;
        public event FirmwareNumberReceivedHandler FirmwareNumberReceived;
        public event RSAkeySizeReceivedHandler RSAkeySizeReceived;
        public event MapPanelTypeReceivedHandler MapPanelTypeReceived;
        public event CallbackNowReceivedHandler CallbackNowReceived;
        public event ConfigPathReceivedHandler ConfigPathReceived;
        public event FileUpdateResponseReceivedHandler FileUpdateResponseReceived;
        public event ConfigUpdateCompleteReceivedHandler ConfigUpdateCompleteReceived;
        public event SoftwareUpdateCompleteReceivedHandler SoftwareUpdateCompleteReceived;
        public event MD5SumReceivedHandler MD5SumReceived;
        public event DatabaseConnectionReceivedHandler DatabaseConnectionReceived;
        public event LSNDiagnosticDataReceivedHandler LSNDiagnosticDataReceived;
        public event LSNDiagnosticStatusReceivedHandler LSNDiagnosticStatusReceived;
        public event NetworkConfigurationReceivedHandler NetworkConfigurationReceived;
        public event HeartbeatResponseReceivedHandler HeartbeatResponseReceived;
        public event SetHeartbeatPeriodResponseReceivedHandler SetHeartbeatPeriodResponseReceived;
        public event SystemUserPasscodeReceivedHandler SystemUserPasscodeReceived;
        public event SetSystemUserPasscodeResponseReceivedHandler SetSystemUserPasscodeResponseReceived;
        public event SystemUserStateReceivedHandler SystemUserStateReceived;
        public event SetSystemUserStateResponseReceivedHandler SetSystemUserStateResponseReceived;
        public event FileTransferResponseReceivedHandler FileTransferResponseReceived;
        public event RebootResponseReceivedHandler RebootResponseReceived;
        public event FileReadResponseReceivedHandler FileReadResponseReceived;
        public event DebugDiagnosticsResponseReceivedHandler DebugDiagnosticsResponseReceived;
        public event ConfigStatusUpdateFailedReceivedHandler ConfigStatusUpdateFailedReceived;
        public event TestAlarmRequestStatusReceivedHandler TestAlarmRequestStatusReceived;
        public event SimPinStatusReceivedHandler SimPinStatusReceived;

        #endregion

        /// <summary>
        /// What ProcessResponse works on: the packet as received.
        /// </summary>
        protected class ThreadInfo
        {
            public PacketReceivedEventArgs e;
        }

        /// <summary>
        /// The two completion messages are named in CommandTypes with the message-class bit already set.
        /// </summary>
        private const ushort ConfigUpdateCompleteCode = (ushort)CommandTypes.ConfigUpdateCompleteResponse & 0x7FFF;
        private const ushort SoftwareUpdateCompleteCode = (ushort)CommandTypes.SoftwareUpdateCompleteResponse & 0x7FFF;

        public RTSocket()
        {
            PacketReceived += RTSocket_DataReceived;
        }

        protected virtual void RTSocket_DataReceived(object sender, PacketReceivedEventArgs e)
        {
            ProcessResponse(new ThreadInfo { e = e });
        }

        #region Decoding

        /// <summary>
        /// Decodes one packet from the panel and raises its typed event. A packet whose code is not
        /// known, or whose payload is shorter than its layout, is reported through BadDataReceived.
        /// </summary>
        protected void ProcessResponse(ThreadInfo ti)
        {
            Packet packet = ti.e.Packet;
            ushort code = (ushort)(packet.MessageType & ~(ushort)ProductDataMessageTypes.EVENT);
            PayloadReader r = new PayloadReader(packet.Data);
            bool known;

            // the reply carries a system user's passcode: keep its raw bytes out of the session log
            if (code == (ushort)CommandTypes.GetSystemUserPasscode)
                ti.e.AllowLogging = false;

            try
            {
                known = (packet.MessageType & (ushort)ProductDataMessageTypes.EVENT) != 0 &&
                        (Enum.IsDefined(typeof(EventMessageTypes), code) ? ProcessEvent((EventMessageTypes)code, r)
                                                                          : ProcessReply(code, r, ti.e));
            }
            catch (BadPayloadException)
            {
                known = false;
            }

            if (!known)
                OnBadDataReceived(this, packet);
        }

        private bool ProcessEvent(EventMessageTypes type, PayloadReader r)
        {
            switch (type)
            {
                case EventMessageTypes.ArmingStateChange:
                    Raise(ArmingStateChangeReceived, new ArmingStateChangeReceivedEventArgs(
                        (Ixdalin.MAP.Core.ArmingStateTypes)r.Byte(), new ReadyToArmState(r.Byte()), r.Siid()));
                    return true;
                case EventMessageTypes.InternalProgram:
                    Raise(InternalProgramReceived, new InternalProgramReceivedEventArgs(
                        (InternalProgramConditionTypes)r.Byte(), r.Siid(), r.Byte()));
                    return true;
                case EventMessageTypes.User:
                    Raise(UserEventReceived, new UserEventReceivedEventArgs((UserConditionTypes)r.Byte(), r.Text()));
                    return true;
                case EventMessageTypes.AlarmReportCommFailure:
                case EventMessageTypes.CommunicationFailure:
                case EventMessageTypes.CommunicationPathFailure:
                    Raise(CommEventReceived, new CommEventReceivedEventArgs(type, (ConditionTypes)r.Byte(), r.Text()));
                    return true;
                case EventMessageTypes.Opening:
                case EventMessageTypes.Closing:
                    Raise(AreaEventReceived, new AreaEventReceivedEventArgs(type, r.Byte(), r.Siid(), r.Text()));
                    return true;
                case EventMessageTypes.PanelBusyReport:
                    Raise(BusyStatusReceived, new BusyStatusReceivedEventArgs((Ixdalin.MAP.Core.BusyStatusTypes)r.Byte()));
                    return true;
            }

            byte condition = r.Byte();
            if (r.Remaining == 0)
                Raise(EventMessageNoSiidReceived, new EventMessageNoSiidReceivedEventArgs(type, condition));
            else if (r.Remaining == 8)
                Raise(EventMessageOneSiidReceived, new EventMessageOneSiidReceivedEventArgs(type, condition, r.Siid()));
            else
                Raise(EventMessageTwoSiidReceived, new EventMessageTwoSiidReceivedEventArgs(type, condition, r.Siid(), r.Siid()));
            return true;
        }

        private bool ProcessReply(ushort code, PayloadReader r, PacketReceivedEventArgs e)
        {
            if (code == (ushort)CommandResponseTypes.PublicKey)
            {
                Raise(PublicKeyResponseReceived, new PublicKeyResponseReceivedEventArgs(r.Rest()));
                return true;
            }
            if (code == (ushort)CommandResponseTypes.PassphraseError)
            {
                Raise(PassphraseResponseReceived, new PassphraseResponseReceivedEventArgs((PassphraseErrorTypes)r.Byte()));
                return true;
            }
            if (code == (ushort)CommandResponseTypes.CallbackNow)
            {
                Raise(CallbackNowReceived, new CallbackNowReceivedEventArgs(r.Text()));
                return true;
            }
            if (code == (ushort)CommandResponseTypes.LSNDiagnosticStatus)
            {
                Raise(LSNDiagnosticStatusReceived, new LSNDiagnosticStatusReceivedEventArgs(r.Siid(), r.Rest()));
                return true;
            }
            if (code == ConfigUpdateCompleteCode)
            {
                Raise(ConfigUpdateCompleteReceived, new ConfigUpdateCompleteReceivedEventArgs((ConfigUpdateCompleteTypes)r.Byte()));
                return true;
            }
            if (code == SoftwareUpdateCompleteCode)
            {
                Raise(SoftwareUpdateCompleteReceived, new SoftwareUpdateCompleteReceivedEventArgs(
                    (SoftwareUpdateCompleteTypes)r.Byte(), r.Remaining > 0 ? r.Text() : String.Empty));
                return true;
            }

            CommandTypes command = (CommandTypes)code;
            switch (command)
            {
                case CommandTypes.AuthenticatePasscode:
                case CommandTypes.AuthenticatePasscodeDialup:
                    Raise(AuthenticationResponseReceived, new AuthenticationResponseReceivedEventArgs(
                        (AckTypes)r.Byte(), (AuthenticationErrorCodeTypes)r.Byte()));
                    break;
                case CommandTypes.Heartbeat:
                    if (HeartbeatResponseReceived != null)
                        HeartbeatResponseReceived(this, EventArgs.Empty);
                    break;
                case CommandTypes.SetHeartbeatPeriod:
                    if (SetHeartbeatPeriodResponseReceived != null)
                        SetHeartbeatPeriodResponseReceived(this, EventArgs.Empty);
                    break;
                case CommandTypes.RequestPanelStatus:
                    Raise(PanelStatusReceived, new PanelStatusReceivedEventArgs((Ixdalin.MAP.Core.PanelStatusTypes)r.Byte()));
                    break;
                case CommandTypes.RequestBusyStatus:
                    Raise(BusyStatusReceived, new BusyStatusReceivedEventArgs((Ixdalin.MAP.Core.BusyStatusTypes)r.Byte()));
                    break;
                case CommandTypes.RequestPointStatus:
                    {
                        PointStatus status = new PointStatus();
                        r.Status(status);
                        status.ActivityStatus = (Ixdalin.MAP.Core.ActivityStatusTypes)r.Byte();
                        status.DaysSinceActivity = r.Byte();
                        status.WalkTestAdvise = (Ixdalin.MAP.Core.WalkTestAdviseTypes)r.Byte();
                        Raise(PointStatusReceived, new PointStatusReceivedEventArgs(status));
                    }
                    break;
                case CommandTypes.RequestOutputStatus:
                    {
                        OutputStatus status = new OutputStatus();
                        r.Status(status);
                        status.OutputPattern = (OutputPatternTypes)r.Byte();
                        Raise(OutputStatusReceived, new OutputStatusReceivedEventArgs(status));
                    }
                    break;
                case CommandTypes.RequestDeviceStatus:
                    {
                        DeviceStatus status = new DeviceStatus();
                        r.Status(status);
                        status.OperatingState = (Ixdalin.MAP.Core.OperatingStateTypes)r.Byte();
                        Raise(DeviceStatusReceived, new DeviceStatusReceivedEventArgs(status));
                    }
                    break;
                case CommandTypes.RequestArmingDeviceStatus:
                    {
                        ArmingDeviceStatus status = new ArmingDeviceStatus();
                        r.Status(status);
                        status.ArmingState = (Ixdalin.MAP.Core.ArmingDeviceConditionTypes)r.Byte();
                        Raise(ArmingDeviceStatusReceived, new ArmingDeviceStatusReceivedEventArgs(status));
                    }
                    break;
                case CommandTypes.RequestAreaStatus:
                    {
                        AreaStatus status = new AreaStatus();
                        status.AreaSiid = r.Siid();
                        status.ArmingState = (Ixdalin.MAP.Core.ArmingStateTypes)r.Byte();
                        status.ReadyToArmState = new ReadyToArmState(r.Byte());
                        status.EntryExitDelayState = (Ixdalin.MAP.Core.EntryExitDelayStateTypes)r.Byte();
                        status.ArmRequestState = (Ixdalin.MAP.Core.ArmRequestStateTypes)r.Byte();
                        status.CurrentAlarm = (Ixdalin.MAP.Core.AlarmTypes)r.Byte();
                        status.NumDeviceBypassed = r.Byte();
                        status.AreaMode = new AreaMode(r.Byte());
                        ushort programs = r.UShort();
                        for (int i = 0; i < 14; i++)
                            status.SetInternalProgramActive(i, (programs & (1 << i)) != 0);
                        status.SummaryState = new SummaryState((int)r.UInt());
                        Raise(AreaStatusReceived, new AreaStatusReceivedEventArgs(status));
                    }
                    break;
                case CommandTypes.RequestDeactivateStatus:
                    {
                        DeactivateStatus status = new DeactivateStatus();
                        status.SIID = r.Siid();
                        status.DeactivateCondition = (DeactivateConditionTypes)r.Byte();
                        Raise(DeactivateStatusReceived, new DeactivateStatusReceivedEventArgs(status));
                    }
                    break;
                case CommandTypes.RequestSimPinStatus:
                    {
                        SimPinStatus status = new SimPinStatus();
                        status.SIID = r.Siid();
                        status.SimPinState = (Ixdalin.MAP.Core.SimPinStateTypes)r.Byte();
                        status.SimGPRSRegistration = (Ixdalin.MAP.Core.SimGPRSRegistrationTypes)r.Byte();
                        status.SimInserted = (Ixdalin.MAP.Core.SimInsertedTypes)r.Byte();
                        status.SignalQuality = (Ixdalin.MAP.Core.SignalQualityTypes)r.Byte();
                        Raise(SimPinStatusReceived, new SimPinStatusReceivedEventArgs(status));
                    }
                    break;
                case CommandTypes.TestAlarmRequest:
                    {
                        TestAlarmRequestStatus status = new TestAlarmRequestStatus();
                        status.SIID = r.Siid();
                        status.TestAlarmRequestStatusTypes = (Ixdalin.MAP.Core.TestAlarmRequestStatusTypes)r.Byte();
                        Raise(TestAlarmRequestStatusReceived, new TestAlarmRequestStatusReceivedEventArgs(status));
                    }
                    break;
                case CommandTypes.RequestBlockStatus:
                    {
                        byte blockId = r.Byte();
                        string areaSIID = r.Siid();
                        List<string> points = new List<string>();
                        while (r.Remaining > 0)
                            points.Add(r.Siid());
                        Raise(BlockStatusReceived, new BlockStatusReceivedEventArgs(blockId, areaSIID, points));
                    }
                    break;
                case CommandTypes.RequestBypassStatus:
                    {
                        byte bypassId = r.Byte();
                        string areaSIID = r.Siid();
                        List<BypassInfo> infos = new List<BypassInfo>();
                        while (r.Remaining > 0)
                        {
                            BypassInfo info = new BypassInfo();
                            info.SIID = r.Siid();
                            info.BypassType = (Ixdalin.MAP.Core.BypassConditionTypes)r.Byte();
                            infos.Add(info);
                        }
                        Raise(BypassStatusReceived, new BypassStatusReceivedEventArgs(bypassId, areaSIID, infos));
                    }
                    break;
                case CommandTypes.RequestSystemTime:
                    Raise(SystemTimeReceived, new SystemTimeReceivedEventArgs(r.Time()));
                    break;
                case CommandTypes.GetSystemUserState:
                    Raise(SystemUserStateReceived, new SystemUserStateReceivedEventArgs((SystemUserTypes)r.Byte(), (UserStateTypes)r.Byte()));
                    break;
                case CommandTypes.SetSystemUserState:
                    Raise(SetSystemUserStateResponseReceived, new SystemUserResponseReceivedEventArgs((SystemUserTypes)r.Byte(), (AckTypes)r.Byte()));
                    break;
                case CommandTypes.GetSystemUserPasscode:
                    Raise(SystemUserPasscodeReceived, new SystemUserPasscodeReceivedEventArgs(
                        (SystemUserTypes)r.Byte(), (AckTypes)r.Byte(), r.Text()));
                    break;
                case CommandTypes.SetSystemUserPasscode:
                    Raise(SetSystemUserPasscodeResponseReceived, new SystemUserResponseReceivedEventArgs((SystemUserTypes)r.Byte(), (AckTypes)r.Byte()));
                    break;
                case CommandTypes.UserDatabaseConnectionRequest:
                case CommandTypes.HistoryDatabaseConnectionRequest:
                case CommandTypes.LanguageDatabaseConnectionRequest:
                case CommandTypes.ReportingFormatDatabaseConnectionRequest:
                    Raise(DatabaseConnectionReceived, new DatabaseConnectionReceivedEventArgs(
                        command, (DatabaseConnectionTypes)r.Byte(), r.Text()));
                    break;
                case CommandTypes.RequestCurrentConfigPath:
                    Raise(ConfigPathReceived, new ConfigPathReceivedEventArgs(r.Text()));
                    break;
                case CommandTypes.RequestPanelSerialNumber:
                    Raise(SerialNumberReceived, new SerialNumberReceivedEventArgs(r.Rest()));
                    break;
                case CommandTypes.RequestPanelFirmwareNumber:
                    Raise(FirmwareNumberReceived, new FirmwareNumberReceivedEventArgs(r.Text()));
                    break;
                case CommandTypes.RequestMapPanelType:
                    Raise(MapPanelTypeReceived, new MapPanelTypeReceivedEventArgs(r.Text()));
                    break;
                case CommandTypes.RequestRsaKeySize:
                    Raise(RSAkeySizeReceived, new RsaKeySizeReceivedEventArgs(r.Text()));
                    break;
                case CommandTypes.Reboot:
                    Raise(RebootResponseReceived, new RebootResponseReceivedEventArgs((RebootResponseTypes)r.Byte()));
                    break;
                case CommandTypes.ConfigUpdateRequest:
                case CommandTypes.SoftwareUpdateRequest:
                    {
                        FileUpdateResponseTypes responseType = (FileUpdateResponseTypes)r.Byte();
                        Raise(FileUpdateResponseReceived, new FileUpdateResponseReceivedEventArgs(command, responseType, r.Text()));
                        if (command == CommandTypes.ConfigUpdateRequest && responseType != FileUpdateResponseTypes.Granted &&
                            ConfigStatusUpdateFailedReceived != null)
                            ConfigStatusUpdateFailedReceived(this, responseType);
                    }
                    break;
                case CommandTypes.FileTransferRequest:
                    Raise(FileTransferResponseReceived, new FileUpdateResponseReceivedEventArgs(command, (FileUpdateResponseTypes)r.Byte(), r.Text()));
                    break;
                case CommandTypes.DebugDiagnosticsRequest:
                    Raise(DebugDiagnosticsResponseReceived, new FileUpdateResponseReceivedEventArgs(command, (FileUpdateResponseTypes)r.Byte(), r.Text()));
                    break;
                case CommandTypes.ConfigOverallMD5Request:
                case CommandTypes.ExecutableOverallMD5Request:
                case CommandTypes.LibraryOverallMD5Request:
                    Raise(MD5SumReceived, new MD5SumReceivedEventArgs(command, r.Rest()));
                    break;
                case CommandTypes.FileReadRequest:
                    Raise(FileReadResponseReceived, new FileReadResponseReceivedEventArgs((FileReadStatusTypes)r.Byte(), r.Rest()));
                    break;
                case CommandTypes.LSNDiagnosticRequest:
                    Raise(LSNDiagnosticDataReceived, new LSNDiagnosticDataReceivedEventArgs(
                        r.Siid(), (LsnDiagnosticStatusTypes)(short)r.UShort(), r.Rest()));
                    break;
                case CommandTypes.NetworkConfiguration:
                    {
                        string ip = r.Text(), gateway = r.Text(), netMask = r.Text(), hostName = r.Text();
                        Raise(NetworkConfigurationReceived, r.Remaining > 0
                            ? new NetworkConfigurationReceivedEventArgs(ip, gateway, netMask, hostName, r.Text(), r.Text())
                            : new NetworkConfigurationReceivedEventArgs(ip, gateway, netMask, hostName));
                    }
                    break;
                case CommandTypes.RequestUserDatabaseSizeThresholdValue:
                    if (UserDatabaseSizeThresholdValueReceived != null)
                        UserDatabaseSizeThresholdValueReceived(this, e);
                    break;
                case CommandTypes.RequestBDBDeviceInformation:
                    if (DeviceBDBInformationReceived != null)
                        DeviceBDBInformationReceived(this, e);
                    break;
                default:
                    return false;
            }
            return true;
        }

        private void Raise<T>(Delegate handler, T args)
        {
            if (handler == null)
                return;
            try
            {
                handler.DynamicInvoke(this, args);
            }
            catch (TargetInvocationException ex)
            {
                // a subscriber's exception goes on as the subscriber threw it
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        private class BadPayloadException : Exception
        {
            internal BadPayloadException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// Reads the payload fields in order; running past the end throws BadPayloadException,
        /// which ProcessResponse reports as bad data.
        /// </summary>
        private class PayloadReader
        {
            private readonly byte[] m_Data;
            private int m_Position;

            internal PayloadReader(byte[] data)
            {
                m_Data = data;
            }

            internal int Remaining
            {
                get { return m_Data.Length - m_Position; }
            }

            private byte[] Take(int count)
            {
                if (count > Remaining)
                    throw new BadPayloadException("Payload too short");
                byte[] bytes = new byte[count];
                Array.Copy(m_Data, m_Position, bytes, 0, count);
                m_Position += count;
                return bytes;
            }

            internal byte Byte()
            {
                return Take(1)[0];
            }

            internal ushort UShort()
            {
                byte[] b = Take(2);
                return (ushort)((b[0] << 8) | b[1]);
            }

            internal uint UInt()
            {
                return Ixdalin.Utilities.Convert.ToUInt32(Take(4));
            }

            internal string Siid()
            {
                return Convert.ByteArrayToSiid(Take(8));
            }

            internal string Text()
            {
                int end = Array.IndexOf(m_Data, (byte)0, m_Position);
                if (end < 0)
                    throw new BadPayloadException("Text not terminated");
                string text = Encoding.UTF8.GetString(m_Data, m_Position, end - m_Position);
                m_Position = end + 1;
                return text;
            }

            internal DateTime Time()
            {
                ushort year = UShort();
                byte[] b = Take(5);
                try
                {
                    return new DateTime(year, b[0], b[1], b[2], b[3], b[4]);
                }
                catch (ArgumentOutOfRangeException)
                {
                    throw new BadPayloadException("Invalid time");
                }
            }

            internal byte[] Rest()
            {
                return Take(Remaining);
            }

            internal void Status(Status status)
            {
                status.SIID = Siid();
                status.PhysicalState = (Ixdalin.MAP.Core.PhysicalStateTypes)Byte();
                status.LogicalState = (Ixdalin.MAP.Core.LogicalStateTypes)Byte();
                status.LogicalStateModifier = (Ixdalin.MAP.Core.LogicalStateModifierTypes)Byte();
            }
        }

        #endregion

        #region Requests

        private static byte[] Join(params object[] fields)
        {
            List<byte> bytes = new List<byte>();
            foreach (object field in fields)
            {
                if (field is byte[])
                    bytes.AddRange((byte[])field);
                else if (field is string)
                {
                    bytes.AddRange(Encoding.UTF8.GetBytes((string)field));
                    bytes.Add(0);
                }
                else if (field is uint)
                    bytes.AddRange(Ixdalin.Utilities.Convert.ToByteArray((uint)field));
                else if (field is DateTime)
                {
                    DateTime t = (DateTime)field;
                    bytes.AddRange(Ixdalin.Utilities.Convert.ToByteArray((ushort)t.Year));
                    bytes.AddRange(new byte[] { (byte)t.Month, (byte)t.Day, (byte)t.Hour, (byte)t.Minute, (byte)t.Second });
                }
                else
                    bytes.Add(System.Convert.ToByte(field));
            }
            return bytes.ToArray();
        }

        private static byte[] Siid(string siid)
        {
            return Convert.SiidToByteArray(siid);
        }

        private void Send(CommandTypes command, params object[] fields)
        {
            Send((ushort)command, Join(fields));
        }

        public void AuthenticatePasscode(string userID, string passcode)
        {
            Send((ushort)CommandTypes.AuthenticatePasscode, Join(userID, passcode), Join(userID, new string('*', passcode.Length)));
        }

        public void AuthenticatePasscodeOnDialup(string userID, string passcode, string phoneCheck, string phoneExtension)
        {
            Send((ushort)CommandTypes.AuthenticatePasscodeDialup, Join(userID, passcode, phoneCheck, phoneExtension),
                Join(userID, new string('*', passcode.Length), phoneCheck, phoneExtension));
        }

        public void AuthenticatePasscodeOnCallback(string userID, string passcode, string responsePhrase)
        {
            Send((ushort)CommandTypes.AuthenticatePasscode, Join(userID, passcode, responsePhrase),
                Join(userID, new string('*', passcode.Length), responsePhrase));
        }

        public void Heartbeat()
        {
            Send(CommandTypes.Heartbeat);
        }

        public void SetHeartbeatPeriod(uint seconds)
        {
            Send(CommandTypes.SetHeartbeatPeriod, seconds);
        }

        public void Arm(ArmConditionTypes condition, string areaSIID)
        {
            Send(CommandTypes.Arm, condition, Siid(areaSIID));
        }

        public void AreaWatchMode(OnOffConditionTypes condition, string areaSIID)
        {
            Send(CommandTypes.AreaWatchMode, condition, Siid(areaSIID));
        }

        public void MaintenanceMode(OnOffConditionTypes condition, string areaSIID)
        {
            Send(CommandTypes.MaintenanceMode, condition, Siid(areaSIID));
        }

        public void MonitorUserControllable(OnOffConditionTypes condition, string areaSIID)
        {
            Send(CommandTypes.MonitorUserControllable, condition, Siid(areaSIID));
        }

        public void BlockPoint(ConditionTypes condition, string areaSIID, string pointSIID)
        {
            Send(CommandTypes.BlockPoint, condition, Siid(areaSIID), Siid(pointSIID));
        }

        public void BypassPoint(ConditionTypes condition, string areaSIID, string pointSIID)
        {
            Send(CommandTypes.BypassPoint, condition, Siid(areaSIID), Siid(pointSIID));
        }

        public void WalkTest(OnOffConditionTypes condition, string areaSIID, string pointSIID)
        {
            Send(CommandTypes.WalkTest, condition, Siid(areaSIID), Siid(pointSIID));
        }

        public void ConstructionMode(ConditionTypes condition, string pointSIID)
        {
            Send(CommandTypes.ConstructionMode, condition, Siid(pointSIID));
        }

        public void Reset(string areaSIID, string pointSIID)
        {
            Send(CommandTypes.Reset, Siid(areaSIID), Siid(pointSIID));
        }

        public void ChangeOutputState(OutputPatternTypes condition, string outputSIID)
        {
            Send(CommandTypes.ChangeOutputState, condition, Siid(outputSIID));
        }

        public void InternalProgram(OnOffConditionTypes condition, string areaSIID, byte internalProgramNumber)
        {
            Send(CommandTypes.InternalProgram, condition, Siid(areaSIID), internalProgramNumber);
        }

        public void TestBattery(string batterySIID)
        {
            Send(CommandTypes.TestBattery, Siid(batterySIID));
        }

        public void ControlBattery(OnOffConditionTypes condition, string batterySIID)
        {
            Send(CommandTypes.ControlBattery, condition, Siid(batterySIID));
        }

        public void CommunicatorTest(string communicatorSIID)
        {
            Send(CommandTypes.CommunicatorTest, Siid(communicatorSIID));
        }

        public void SetPeripheralBusDeviceOperatingState(RunStopActionTypes action, string deviceSIID)
        {
            Send(CommandTypes.SetPeripheralBusDeviceOperatingState, action, Siid(deviceSIID));
        }

        public void LSNGatewayDiscovery(InitiateAbortActionTypes action, string gatewaySIID)
        {
            Send(CommandTypes.LSNGatewayDiscovery, action, Siid(gatewaySIID));
        }

        public void SetSystemTime(DateTime newTimestamp)
        {
            Send(CommandTypes.SetSystemTime, newTimestamp);
        }

        public void ResetPersistentData()
        {
            Send(CommandTypes.ResetPersistentData);
        }

        public void Reboot()
        {
            Send(CommandTypes.Reboot);
        }

        public void GetSystemUserState(SystemUserTypes userType)
        {
            Send(CommandTypes.GetSystemUserState, userType);
        }

        public void SetSystemUserState(SystemUserTypes userType, ActiveStateTypes userState)
        {
            Send(CommandTypes.SetSystemUserState, userType, userState);
        }

        public void GetSystemUserPasscode(SystemUserTypes userType)
        {
            Send(CommandTypes.GetSystemUserPasscode, userType);
        }

        public void SetSystemUserPasscode(SystemUserTypes userType, string passcode)
        {
            Send((ushort)CommandTypes.SetSystemUserPasscode, Join(userType, passcode), Join(userType, new string('*', passcode.Length)));
        }

        public void TestAlarmRequest(string ipReceiverSIID)
        {
            Send(CommandTypes.TestAlarmRequest, Siid(ipReceiverSIID));
        }

        public void RequestPanelStatus()
        {
            Send(CommandTypes.RequestPanelStatus);
        }

        public void RequestBusyStatus()
        {
            Send(CommandTypes.RequestBusyStatus);
        }

        public void RequestSystemTime()
        {
            Send(CommandTypes.RequestSystemTime);
        }

        public void RequestAreaStatus(string areaSIID)
        {
            Send(CommandTypes.RequestAreaStatus, Siid(areaSIID));
        }

        public void RequestArmingDeviceStatus(string armingDeviceSIID)
        {
            Send(CommandTypes.RequestArmingDeviceStatus, Siid(armingDeviceSIID));
        }

        public void RequestBlockStatus(string areaSIID)
        {
            Send(CommandTypes.RequestBlockStatus, Siid(areaSIID));
        }

        public void RequestBypassStatus(string areaSIID)
        {
            Send(CommandTypes.RequestBypassStatus, Siid(areaSIID));
        }

        public void RequestDeactivateStatus(string deviceSIID)
        {
            Send(CommandTypes.RequestDeactivateStatus, Siid(deviceSIID));
        }

        public void RequestDeviceStatus(string deviceSIID)
        {
            Send(CommandTypes.RequestDeviceStatus, Siid(deviceSIID));
        }

        public void RequestOutputStatus(string outputSIID)
        {
            Send(CommandTypes.RequestOutputStatus, Siid(outputSIID));
        }

        public void RequestPointStatus(string pointSIID)
        {
            Send(CommandTypes.RequestPointStatus, Siid(pointSIID));
        }

        public void RequestPendingAlarmStatus(string areaSIID)
        {
            Send(CommandTypes.RequestPendingAlarmStatus, Siid(areaSIID));
        }

        public void RequestSimPinStatus(string deviceSIID)
        {
            Send(CommandTypes.RequestSimPinStatus, Siid(deviceSIID));
        }

        public void RequestClearEventMemory(string areaSIID)
        {
            Send(CommandTypes.ClearEventMemory, Siid(areaSIID));
        }

        public void RequestCurrentConfigPath()
        {
            Send(CommandTypes.RequestCurrentConfigPath);
        }

        public void FileReadRequest(string path)
        {
            Send(CommandTypes.FileReadRequest, path);
        }

        public void UserDatabaseConnectionRequest()
        {
            Send(CommandTypes.UserDatabaseConnectionRequest);
        }

        public void HistoryDatabaseConnectionRequest()
        {
            Send(CommandTypes.HistoryDatabaseConnectionRequest);
        }

        public void LanguageDatabaseConnectionRequest()
        {
            Send(CommandTypes.LanguageDatabaseConnectionRequest);
        }

        public void ReportingFormatDatabaseConnectionRequest()
        {
            Send(CommandTypes.ReportingFormatDatabaseConnectionRequest);
        }

        #endregion
    }
}
