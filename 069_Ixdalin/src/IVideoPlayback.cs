using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
using System;
using System.ServiceModel;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback", ConfigurationName="IVideoPlayback", SessionMode = System.ServiceModel.SessionMode.Required)]
public interface IVideoPlayback
{
    
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeWrongUserC" +
        "redentialsExceptionFault", Name="WrongUserCredentialsException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataCont" +
        "racts")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeAccessDen" +
        "iedExceptionFault", Name="AccessDeniedException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataCont" +
        "racts")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeInvalidS" +
        "ubDeviceIdExceptionFault", Name="InvalidSubDeviceIdException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataCont" +
        "racts")]
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/Initialize", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/InitializeResp" +
        "onse")]
    InitializeResponse Initialize(InitializeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetSettingsResp" +
        "onse", IsInitiating=false)]
    GetSettingsResponse GetSettings(GetSettingsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/SetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/SetSettingsResp" +
        "onse", IsInitiating=false)]
    SetSettingsResponse SetSettings(SetSettingsRequest request);
    
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeStampDatabaseEx" +
        "ceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataCont" +
        "racts")]
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeStamp", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetFirstTimeStampRespon" +
        "se", IsInitiating=false)]
    GetFirstTimeStampResponse GetFirstTimeStamp(GetFirstTimeStampRequest request);
    
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStampDatabaseEx" +
        "ceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataCont" +
        "racts")]
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStamp", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback/IPlayback/GetLastTimeStampRespons" +
        "e", IsInitiating=false)]
    GetLastTimeStampResponse GetLastTimeStamp(GetLastTimeStampRequest request);
    
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveFirstDataba" +
        "seExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataCont" +
        "racts")]
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveFirst", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveFirstRes" +
        "ponse", IsInitiating=false)]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] MoveFirst();
    
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveNextDatabase" +
        "ExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataCont" +
        "racts")]
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveNext", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveNextRespons" +
        "e", IsInitiating=false)]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] MoveNext();
    
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveToDatabase" +
        "ExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataCont" +
        "racts")]
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveTo", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveToResp" +
        "onse", IsInitiating=false)]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] MoveTo(System.DateTime timeStamp);
    
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MovePreviousD" +
        "atabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataCont" +
        "racts")]
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MovePrevious", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MovePreviousRe" +
        "sponse", IsInitiating=false)]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] MovePrevious();
    
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveLastDataba" +
        "seExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataCont" +
        "racts")]
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveLast", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IVideoPlayback/IVideoPlayback/MoveLastRes" +
        "ponse", IsInitiating=false)]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] MoveLast();
}
