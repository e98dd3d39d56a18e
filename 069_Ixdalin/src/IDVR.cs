using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
using System.Runtime.Serialization;
using System;
using System.Xml.Serialization;
using System.ServiceModel;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR", ConfigurationName="IDVR", SessionMode=System.ServiceModel.SessionMode.Required)]
public interface IDVR {
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/GetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/GetSettingsResponse")]
    GetSettingsResponse1 GetSettings(GetSettingsRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/SetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/SetSettingsResponse")]
    SetSettingsResponse1 SetSettings(SetSettingsRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR/IDVR/Initialize", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR/IDVR/InitializeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR/IDVR/InitializeWrongUserCredent" +
        "ialsExceptionFault", Name="WrongUserCredentialsException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DVRInfo Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR/IDVR/SubscribeLiveStreams", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR/IDVR/SubscribeLiveStreamsR" +
        "esponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR/IDVR/SubscribeLiveStreamsInval" +
        "idSubDeviceIdExceptionFault", Name="InvalidSubDeviceIdException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR/IDVR/SubscribeLiveStreamsAcces" +
        "sDeniedExceptionFault", Name="AccessDeniedException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    void SubscribeLiveStreams(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.LiveStreamRequest[] requests);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR/IDVR/GetEvents", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR/IDVR/GetEventsResponse")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DVREvents GetEvents();
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR/IDVR/GetDatabaseInfo", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDVR/IDVR/GetDatabaseInfoRespo" +
        "nse")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseInfo GetDatabaseInfo();
}
