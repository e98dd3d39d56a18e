namespace Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IPTZService {
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContract(Namespace = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService", ConfigurationName = "IPTZService", SessionMode = System.ServiceModel.SessionMode.Required)]
    public interface IPTZService {
        [System.ServiceModel.OperationContract(Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/Initialize", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/InitializeResponse")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/InitializeInvalidSubDeviceIdExceptionFault", Name = "InvalidSubDeviceIdException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/InitializeAccessDeniedExceptionFault", Name = "AccessDeniedException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/InitializeWrongUserCredentialsExceptionFault", Name = "WrongUserCredentialsException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PTZDeviceInfo Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/Focus", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/FocusResponse")]
        void Focus(int FocusSpeed);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/Iris", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/IrisResponse")]
        void Iris(int IrisSpeed);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/Zoom", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/ZoomResponse")]
        void Zoom(int ZoomSpeed);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/Move", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/MoveResponse")]
        void Move(int PanSpeed, int TiltSpeed);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/MoveToPreposition", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/MoveToPrepositionResponse")]
        void MoveToPreposition(string preposition);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/SendCommand", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPTZService/IPTZService/SendCommandResponse")]
        void SendCommand(string command);
    }
}
namespace Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IPlayback {
    [System.ServiceModel.ServiceContract(Namespace = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", ConfigurationName = "IPlayback", SessionMode = System.ServiceModel.SessionMode.Required)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public interface IPlayback {
        [System.ServiceModel.OperationContract(Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/Initialize", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeResponse")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeInvalidSubDeviceIdExceptionFault", Name = "InvalidSubDeviceIdException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeWrongUserCredentialsExceptionFault", Name = "WrongUserCredentialsException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeAccessDeniedExceptionFault", Name = "AccessDeniedException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetSettings", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetSettingsResponse")]
        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings GetSettings();

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/SetSettings", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/SetSettingsResponse")]
        void SetSettings(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings playbackSettings);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeStamp", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeStampResponse")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeStampDatabaseExceptionFault", Name = "DatabaseException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        bool GetFirstTimeStamp(out System.DateTime timeStamp);

        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStampDatabaseExceptionFault", Name = "DatabaseException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStamp", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStampResponse")]
        bool GetLastTimeStamp(out System.DateTime timeStamp);
    }
}
namespace Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IArchive {
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContract(Namespace = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive", ConfigurationName = "IPlaybackInfo", SessionMode = System.ServiceModel.SessionMode.Required)]
    public interface IPlaybackInfo {
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/InitializeWrongUserCredentialsExceptionFault", Name = "WrongUserCredentialsException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/InitializeAccessDeniedExceptionFault", Name = "AccessDeniedException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.OperationContract(Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/Initialize", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/InitializeResponse")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/InitializeInvalidSubDeviceIdExceptionFault", Name = "InvalidSubDeviceIdException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        void Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/GetTimeLineInfo", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/GetTimeLineInfoResponse")]
        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TimelineItem[] GetTimeLineInfo(System.DateTime from, Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.Granularity granularity, int itemCount);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/GetNextEvent", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/GetNextEventResponse")]
        bool GetNextEvent(out System.DateTime resultTimestamp, Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.EventType eventType, System.DateTime referenceTimestamp);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/GetPreviousEvent", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/GetPreviousEventResponse")]
        bool GetPreviousEvent(out System.DateTime resultTimestamp, Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.EventType eventType, System.DateTime referenceTimestamp);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/GetPlaybackInfo", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/GetPlaybackInfoResponse")]
        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackInfo GetPlaybackInfo();

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/GetResolutionOfDetectorCells", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IArchive/IPlaybackInfo/GetResolutionOfDetectorCellsResponse")]
        [return: System.ServiceModel.MessageParameter(Name = "horizontal")]
        int GetResolutionOfDetectorCells(out int vertical);
    }
}
namespace Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IProtectRange {
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContract(Namespace = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IProtectRange", ConfigurationName = "IProtectRange", SessionMode = System.ServiceModel.SessionMode.Required)]
    public interface IProtectRange {
        [System.ServiceModel.OperationContract(Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initialize", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/InitializeResponse")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/InitializeWrongUserCredentialsExceptionFault", Name = "WrongUserCredentialsException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/InitializeAccessDeniedExceptionFault", Name = "AccessDeniedException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/InitializeInvalidSubDeviceIdExceptionFault", Name = "InvalidSubDeviceIdException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        InitializeResponse1 Initialize(InitializeRequest1 request);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Cancel", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/CancelResponse")]
        CancelResponse Cancel(CancelRequest request);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/GetStatus", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/GetStatusResponse")]
        GetStatusResponse GetStatus(GetStatusRequest request);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IProtectRange/IProtectRange/ProtectRange", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IProtectRange/IProtectRange/ProtectRangeResponse")]
        void ProtectRange(System.DateTime from, System.DateTime to, bool protect);
    }
}
namespace Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IRelayDevice {
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContract(Namespace = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IRelayDevice", ConfigurationName = "IRelayService")]
    public interface IRelayService {
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IRelayDevice/IRelayService/SwitchOnAccessDeniedExceptionFault", Name = "AccessDeniedException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IRelayDevice/IRelayService/SwitchOnWrongUserCredentialsExceptionFault", Name = "WrongUserCredentialsException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IRelayDevice/IRelayService/SwitchOnInvalidSubDeviceIdExceptionFault", Name = "InvalidSubDeviceIdException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.OperationContract(Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IRelayDevice/IRelayService/SwitchOn", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IRelayDevice/IRelayService/SwitchOnResponse")]
        void SwitchOn(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid relayId);

        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IRelayDevice/IRelayService/SwitchOffInvalidSubDeviceIdExceptionFault", Name = "InvalidSubDeviceIdException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.OperationContract(Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IRelayDevice/IRelayService/SwitchOff", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IRelayDevice/IRelayService/SwitchOffResponse")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IRelayDevice/IRelayService/SwitchOffAccessDeniedExceptionFault", Name = "AccessDeniedException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IRelayDevice/IRelayService/SwitchOffWrongUserCredentialsExceptionFault", Name = "WrongUserCredentialsException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        void SwitchOff(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid relayId);
    }
}
namespace Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.ISubDevice {
    [System.ServiceModel.ServiceContract(Namespace = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice", ConfigurationName = "ISubDevice", SessionMode = System.ServiceModel.SessionMode.Required)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public interface ISubDevice {
        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationProvider/GetSettings", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationProvider/GetSettingsResponse")]
        GetSettingsResponse1 GetSettings(GetSettingsRequest1 request);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationProvider/SetSettings", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationProvider/SetSettingsResponse")]
        SetSettingsResponse1 SetSettings(SetSettingsRequest1 request);

        [System.ServiceModel.OperationContract(Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/Initialize", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/InitializeResponse")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/InitializeWrongUserCredentialsExceptionFault", Name = "WrongUserCredentialsException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/InitializeInvalidSubDeviceIdExceptionFault", Name = "InvalidSubDeviceIdException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        [System.ServiceModel.FaultContract(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/InitializeAccessDeniedExceptionFault", Name = "AccessDeniedException", Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid subDeviceId);

        [System.ServiceModel.OperationContract(IsInitiating = false, Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/GetEvents", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/GetEventsResponse")]
        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceEvents GetEvents();
    }
}
namespace Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.ISystemInfo {
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContract(Namespace = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISystemInfo", ConfigurationName = "ISystemInfo")]
    public interface ISystemInfo {
        [System.ServiceModel.OperationContract(Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISystemInfo/ISystemInfo/GetVersion", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISystemInfo/ISystemInfo/GetVersionResponse")]
        System.Version GetVersion();

        [System.ServiceModel.OperationContract(Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISystemInfo/ISystemInfo/GetTimeZoneInfo", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISystemInfo/ISystemInfo/GetTimeZoneInfoResponse")]
        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TimeZoneInfo GetTimeZoneInfo();

        [System.ServiceModel.OperationContract(Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISystemInfo/ISystemInfo/GetWin32TimeZoneInfo", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISystemInfo/ISystemInfo/GetWin32TimeZoneInfoResponse")]
        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.Win32TimeZoneInfo GetWin32TimeZoneInfo();

        [System.ServiceModel.OperationContract(Action = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISystemInfo/ISystemInfo/GetCurrentUniversalTime", ReplyAction = "Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISystemInfo/ISystemInfo/GetCurrentUniversalTimeResponse")]
        System.DateTime GetCurrentUniversalTime();
    }
}
