using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
using System.Runtime.Serialization;
using System;
using System.Xml.Serialization;
using System.ServiceModel;


[System.ServiceModel.ServiceContractAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ILiveAudioStream", ConfigurationName="ILiveAudioStream", SessionMode=System.ServiceModel.SessionMode.Required)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface ILiveAudioStream {
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/GetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/GetSettingsResponse")]
    GetSettingsResponse1 GetSettings(GetSettingsRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/SetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/SetSettingsResponse")]
    SetSettingsResponse1 SetSettings(SetSettingsRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/Initiali" +
        "ze", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/Initiali" +
        "zeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/Initiali" +
        "zeAccessDeniedExceptionFault", Name="AccessDeniedException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/Initiali" +
        "zeWrongUserCredentialsExceptionFault", Name="WrongUserCredentialsException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/Initiali" +
        "zeInvalidSubDeviceIdExceptionFault", Name="InvalidSubDeviceIdException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    InitializeResponse2 Initialize(InitializeRequest2 request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/GetEvents", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice/ISubDevice/GetEventsRe" +
        "sponse")]
    GetEventsResponse GetEvents(GetEventsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ILiveAudioStream/ILiveAud" +
        "ioStream/GetLiveItems", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ILiveAudioStream/ILiveAud" +
        "ioStream/GetLiveItemsResponse")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] GetLiveItems(bool keyFramesOnly);
    
    [return: System.ServiceModel.MessageParameterAttribute(Name="items")]
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ILiveAudioStream/ILiveAud" +
        "ioStream/GetLiveItemsAndEvents", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ILiveAudioStream/ILiveAud" +
        "ioStream/GetLiveItemsAndEventsResponse")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] GetLiveItemsAndEvents(out Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceEvents events, bool keyFramesOnly);
}
