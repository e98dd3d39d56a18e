using System.Runtime.Serialization;
using System;
using System.Xml.Serialization;
using System.Threading.Tasks;
using System.ServiceModel;

[System.ServiceModel.ServiceContractAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery", ConfigurationName="IMotionQuery", SessionMode=System.ServiceModel.SessionMode.Required)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface IMotionQuery {
    
    [System.ServiceModel.OperationContractAttribute(Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/In" +
        "itialize", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/In" +
        "itializeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.InvalidSubDeviceIdException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/In" +
        "itializeInvalidSubDeviceIdExceptionFault", Name="InvalidSubDeviceIdException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.WrongUserCredentialsException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/In" +
        "itializeWrongUserCredentialsExceptionFault", Name="WrongUserCredentialsException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AccessDeniedException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/In" +
        "itializeAccessDeniedExceptionFault", Name="AccessDeniedException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    void Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ex" +
        "ecute", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ex" +
        "ecuteResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ex" +
        "ecuteDatabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    void Execute(bool[] detectorCells, System.DateTime from, System.DateTime to);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ca" +
        "ncel", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ca" +
        "ncelResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ca" +
        "ncelDatabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    void Cancel();
    
    [return: System.ServiceModel.MessageParameterAttribute(Name="status")]
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ge" +
        "tStatus", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ge" +
        "tStatusResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ge" +
        "tStatusDatabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TaskStatus GetStatus(out int progress, out int hitcount);
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ge" +
        "tHits", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ge" +
        "tHitsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseException), Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IMotionQuery/IMotionQuery/Ge" +
        "tHitsDatabaseExceptionFault", Name="DatabaseException", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContract" +
        "s")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.MotionQueryHit[] GetHits(int from, int to);
}
