using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback", ConfigurationName="IAppDataPlayback", SessionMode=System.ServiceModel.SessionMode.Required)]
public interface IAppDataPlayback {
    
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/Initialize", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeInvalidSub" +
        "DeviceIdExceptionFault", Name="InvalidSubDeviceIdException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeWrongUserC" +
        "redentialsExceptionFault", Name="WrongUserCredentialsException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeAccessDe" +
        "niedExceptionFault", Name="AccessDeniedException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    InitializeResponse Initialize(InitializeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetSettingsResponse")]
    GetSettingsResponse GetSettings(GetSettingsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/SetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/SetSettingsResponse")]
    SetSettingsResponse SetSettings(SetSettingsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeStamp", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeStampResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeSta" +
        "mpDatabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    GetFirstTimeStampResponse GetFirstTimeStamp(GetFirstTimeStampRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStamp", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStampResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStampDataba" +
        "seExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    GetLastTimeStampResponse GetLastTimeStamp(GetLastTimeStampRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveFirst", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveFirstResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveFirs" +
        "tDatabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] MoveFirst();
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveNext", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveNextResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveNextDatab" +
        "aseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] MoveNext();
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveTo", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveToResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveToDatab" +
        "aseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] MoveTo(System.DateTime timeStamp);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MovePrevious", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MovePreviousResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MovePreviou" +
        "sDatabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] MovePrevious();
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveLast", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveLastResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataPlayback/IAppDataPlayback/MoveLastDa" +
        "tabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] MoveLast();
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery", ConfigurationName="IAppDataQuery", SessionMode=System.ServiceModel.SessionMode.Required)]
public interface IAppDataQuery {
    
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/Initialize", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/InitializeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/InitializeAcc" +
        "essDeniedExceptionFault", Name="AccessDeniedException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/InitializeWro" +
        "ngUserCredentialsExceptionFault", Name="WrongUserCredentialsException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/InitializeInv" +
        "alidSubDeviceIdExceptionFault", Name="InvalidSubDeviceIdException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    void Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/GetFieldNames", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/GetFieldNamesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/GetFieldNamesD" +
        "atabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    string[] GetFieldNames();
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/Execute", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/ExecuteResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/ExecuteData" +
        "baseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    void Execute(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataField[] fieldsToSearch, System.DateTime from, System.DateTime to);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/Cancel", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/CancelResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/CancelDatab" +
        "aseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    void Cancel();
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/GetStatus", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/GetStatusResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/GetStatusDa" +
        "tabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [return: System.ServiceModel.MessageParameterAttribute(Name="status")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TaskStatus GetStatus(out int progress, out int hitcount);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/GetHits", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/GetHitsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAppDataQuery/IAppDataQuery/GetHitsDat" +
        "abaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataQueryHit[] GetHits(int from, int to);
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback", ConfigurationName="IAudioPlayback", SessionMode=System.ServiceModel.SessionMode.Required)]
public interface IAudioPlayback {
    
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/Initialize", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeInvalidSub" +
        "DeviceIdExceptionFault", Name="InvalidSubDeviceIdException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeWrongUserC" +
        "redentialsExceptionFault", Name="WrongUserCredentialsException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeAccessDe" +
        "niedExceptionFault", Name="AccessDeniedException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    InitializeResponse Initialize(InitializeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetSettingsResponse")]
    GetSettingsResponse GetSettings(GetSettingsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/SetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/SetSettingsResponse")]
    SetSettingsResponse SetSettings(SetSettingsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeStamp", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeStampResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeSta" +
        "mpDatabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    GetFirstTimeStampResponse GetFirstTimeStamp(GetFirstTimeStampRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStamp", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStampResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStampDataba" +
        "seExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    GetLastTimeStampResponse GetLastTimeStamp(GetLastTimeStampRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveFirs" +
        "t", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveFirstResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveFirs" +
        "tDatabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] MoveFirst();
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveNext", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveNextResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveNextDatab" +
        "aseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] MoveNext();
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveTo", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveToResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveToDatab" +
        "aseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] MoveTo(System.DateTime timeStamp);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MovePrevious", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MovePreviousResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MovePreviou" +
        "sDatabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] MovePrevious();
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveLast", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveLastResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAudioPlayback/IAudioPlayback/MoveLastDa" +
        "tabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] MoveLast();
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAuthentifyRange", ConfigurationName="IAuthentifyRange", SessionMode=System.ServiceModel.SessionMode.Required)]
public interface IAuthentifyRange {
    
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initialize", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/InitializeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/InitializeAcc" +
        "essDeniedExceptionFault", Name="AccessDeniedException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/InitializeInv" +
        "alidSubDeviceIdExceptionFault", Name="InvalidSubDeviceIdException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/InitializeWro" +
        "ngUserCredentialsExceptionFault", Name="WrongUserCredentialsException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    InitializeResponse1 Initialize(InitializeRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Cancel", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/CancelResponse")]
    CancelResponse Cancel(CancelRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/GetStatus", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/GetStatusResponse")]
    GetStatusResponse GetStatus(GetStatusRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAuthentifyRange/IAuthentifyRange/Au" +
        "thentifyRange", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAuthentifyRange/IAuthentifyRange/AuthentifyRangeRespons" +
        "e")]
    void AuthentifyRange(System.DateTime from, System.DateTime to);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAuthentifyRange/IAuthentifyRange/Ge" +
        "tManipulated", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IAuthentifyRange/IAuthentifyRange/GetManipulatedRespo" +
        "nse")]
    bool GetManipulated(out Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecType recType, out System.DateTime timeStamp);
}
