using System;
using System.Xml.Serialization;
using System.ServiceModel;

[System.ServiceModel.ServiceContractAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider", ConfigurationName="INotificationProvider", SessionMode=System.ServiceModel.SessionMode.Required)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface INotificationProvider {
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/GetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/GetSettingsResponse")]
    Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings GetSettings();
    
    [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/SetSettings", ReplyAction="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider/INotificationPr" +
        "ovider/SetSettingsResponse")]
    void SetSettings(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings notificationSettings);
}
