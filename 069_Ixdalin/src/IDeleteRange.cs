using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
using System.Runtime.Serialization;
using System;
using System.Xml.Serialization;
using System.ServiceModel;

[System.ServiceModel.ServiceContractAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDeleteRange", ConfigurationName="IDeleteRange", SessionMode=System.ServiceModel.SessionMode.Required)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface IDeleteRange {
    
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initi" +
        "alize", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initi" +
        "alizeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initi" +
        "alizeInvalidSubDeviceIdExceptionFault", Name="InvalidSubDeviceIdException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initi" +
        "alizeWrongUserCredentialsExceptionFault", Name="WrongUserCredentialsException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initi" +
        "alizeAccessDeniedExceptionFault", Name="AccessDeniedException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    InitializeResponse1 Initialize(InitializeRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Cancel", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/CancelRes" +
        "ponse")]
    CancelResponse Cancel(CancelRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/GetStatus", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/GetStatus" +
        "Response")]
    GetStatusResponse GetStatus(GetStatusRequest request);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDeleteRange/IDeleteRange" +
        "/DeleteRange", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IDeleteRange/IDeleteRange" +
        "/DeleteRangeResponse")]
    void DeleteRange(System.DateTime from, System.DateTime to);
}
