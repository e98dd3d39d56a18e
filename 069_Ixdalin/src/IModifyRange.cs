using System.Runtime.Serialization;
using System;
using System.Xml.Serialization;
using System.Threading.Tasks;
using System.ServiceModel;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange", ConfigurationName="IModifyRange", SessionMode=System.ServiceModel.SessionMode.Required)]
public interface IModifyRange {
    
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initi" +
        "alize", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initi" +
        "alizeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initi" +
        "alizeWrongUserCredentialsExceptionFault", Name="WrongUserCredentialsException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initi" +
        "alizeAccessDeniedExceptionFault", Name="AccessDeniedException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Initi" +
        "alizeInvalidSubDeviceIdExceptionFault", Name="InvalidSubDeviceIdException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    void Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/Cancel", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/CancelRes" +
        "ponse")]
    void Cancel();
    
    [return: System.ServiceModel.MessageParameterAttribute(Name="status")]
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/GetStatus", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange/IModifyRange/GetStatus" +
        "Response")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TaskStatus GetStatus(out int progress);
}
