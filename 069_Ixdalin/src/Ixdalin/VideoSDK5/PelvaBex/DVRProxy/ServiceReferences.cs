using Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IArchive;
namespace Ixdalin.VideoSDK5.PelvaBex.DVRProxy {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class PlaybackInfoClient : System.ServiceModel.ClientBase<IPlaybackInfo>, IPlaybackInfo {
        public PlaybackInfoClient() {
        }
        
        public PlaybackInfoClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PlaybackInfoClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PlaybackInfoClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PlaybackInfoClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            base.Channel.Initialize(userCredentials, videoInputId);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TimelineItem[] GetTimeLineInfo(System.DateTime from, Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.Granularity granularity, int itemCount) {
            return base.Channel.GetTimeLineInfo(from, granularity, itemCount);
        }
        
        public bool GetNextEvent(out System.DateTime resultTimestamp, Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.EventType eventType, System.DateTime referenceTimestamp) {
            return base.Channel.GetNextEvent(out resultTimestamp, eventType, referenceTimestamp);
        }
        
        public bool GetPreviousEvent(out System.DateTime resultTimestamp, Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.EventType eventType, System.DateTime referenceTimestamp) {
            return base.Channel.GetPreviousEvent(out resultTimestamp, eventType, referenceTimestamp);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackInfo GetPlaybackInfo() {
            return base.Channel.GetPlaybackInfo();
        }
        
        public int GetResolutionOfDetectorCells(out int vertical) {
            return base.Channel.GetResolutionOfDetectorCells(out vertical);
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class AudioPlaybackClient : System.ServiceModel.ClientBase<IAudioPlayback>, IAudioPlayback {
        public AudioPlaybackClient() {
        }
        
        public AudioPlaybackClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AudioPlaybackClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AudioPlaybackClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AudioPlaybackClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        InitializeResponse IAudioPlayback.Initialize(InitializeRequest request) {
            return base.Channel.Initialize(request);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            InitializeRequest inValue = new InitializeRequest();
            inValue.userCredentials = userCredentials;
            inValue.videoInputId = videoInputId;
            InitializeResponse retVal = ((IAudioPlayback)(this)).Initialize(inValue);
            return retVal.InitializeResult;
        }
        
        GetSettingsResponse IAudioPlayback.GetSettings(GetSettingsRequest request) {
            return base.Channel.GetSettings(request);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings GetSettings() {
            GetSettingsRequest inValue = new GetSettingsRequest();
            GetSettingsResponse retVal = ((IAudioPlayback)(this)).GetSettings(inValue);
            return retVal.GetSettingsResult;
        }
        
        SetSettingsResponse IAudioPlayback.SetSettings(SetSettingsRequest request) {
            return base.Channel.SetSettings(request);
        }
        
        public void SetSettings(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings playbackSettings) {
            SetSettingsRequest inValue = new SetSettingsRequest();
            inValue.playbackSettings = playbackSettings;
            ((IAudioPlayback)(this)).SetSettings(inValue);
        }
        
        GetFirstTimeStampResponse IAudioPlayback.GetFirstTimeStamp(GetFirstTimeStampRequest request) {
            return base.Channel.GetFirstTimeStamp(request);
        }
        
        public bool GetFirstTimeStamp(out System.DateTime timeStamp) {
            GetFirstTimeStampRequest inValue = new GetFirstTimeStampRequest();
            GetFirstTimeStampResponse retVal = ((IAudioPlayback)(this)).GetFirstTimeStamp(inValue);
            timeStamp = retVal.timeStamp;
            return retVal.GetFirstTimeStampResult;
        }
        
        GetLastTimeStampResponse IAudioPlayback.GetLastTimeStamp(GetLastTimeStampRequest request) {
            return base.Channel.GetLastTimeStamp(request);
        }
        
        public bool GetLastTimeStamp(out System.DateTime timeStamp) {
            GetLastTimeStampRequest inValue = new GetLastTimeStampRequest();
            GetLastTimeStampResponse retVal = ((IAudioPlayback)(this)).GetLastTimeStamp(inValue);
            timeStamp = retVal.timeStamp;
            return retVal.GetLastTimeStampResult;
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] MoveFirst() {
            return base.Channel.MoveFirst();
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] MoveNext() {
            return base.Channel.MoveNext();
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] MoveTo(System.DateTime timeStamp) {
            return base.Channel.MoveTo(timeStamp);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] MovePrevious() {
            return base.Channel.MovePrevious();
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] MoveLast() {
            return base.Channel.MoveLast();
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Initialize", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange", IsWrapped=true)]
    public class InitializeRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange", Order=0)]
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange", Order=1)]
        public System.Guid videoInputId;
        
        public InitializeRequest1() {
        }
        
        public InitializeRequest1(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            this.userCredentials = userCredentials;
            this.videoInputId = videoInputId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InitializeResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange", IsWrapped=true)]
    public class InitializeResponse1 {
        public InitializeResponse1() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Cancel", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange", IsWrapped=true)]
    public class CancelRequest {
        public CancelRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CancelResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange", IsWrapped=true)]
    public class CancelResponse {
        public CancelResponse() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStatus", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange", IsWrapped=true)]
    public class GetStatusRequest {
        public GetStatusRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStatusResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange", IsWrapped=true)]
    public class GetStatusResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange", Order=0)]
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TaskStatus status;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IModifyRange", Order=1)]
        public int progress;
        
        public GetStatusResponse() {
        }
        
        public GetStatusResponse(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TaskStatus status, int progress) {
            this.status = status;
            this.progress = progress;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class AuthentifyRangeClient : System.ServiceModel.ClientBase<IAuthentifyRange>, IAuthentifyRange {
        public AuthentifyRangeClient() {
        }
        
        public AuthentifyRangeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AuthentifyRangeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AuthentifyRangeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AuthentifyRangeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        InitializeResponse1 IAuthentifyRange.Initialize(InitializeRequest1 request) {
            return base.Channel.Initialize(request);
        }
        
        public void Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            InitializeRequest1 inValue = new InitializeRequest1();
            inValue.userCredentials = userCredentials;
            inValue.videoInputId = videoInputId;
            ((IAuthentifyRange)(this)).Initialize(inValue);
        }
        
        CancelResponse IAuthentifyRange.Cancel(CancelRequest request) {
            return base.Channel.Cancel(request);
        }
        
        public void Cancel() {
            CancelRequest inValue = new CancelRequest();
            ((IAuthentifyRange)(this)).Cancel(inValue);
        }
        
        GetStatusResponse IAuthentifyRange.GetStatus(GetStatusRequest request) {
            return base.Channel.GetStatus(request);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TaskStatus GetStatus(out int progress) {
            GetStatusRequest inValue = new GetStatusRequest();
            GetStatusResponse retVal = ((IAuthentifyRange)(this)).GetStatus(inValue);
            progress = retVal.progress;
            return retVal.status;
        }
        
        public void AuthentifyRange(System.DateTime from, System.DateTime to) {
            base.Channel.AuthentifyRange(from, to);
        }
        
        public bool GetManipulated(out Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecType recType, out System.DateTime timeStamp) {
            return base.Channel.GetManipulated(out recType, out timeStamp);
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class DeleteRangeClient : System.ServiceModel.ClientBase<IDeleteRange>, IDeleteRange {
        public DeleteRangeClient() {
        }
        
        public DeleteRangeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DeleteRangeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DeleteRangeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DeleteRangeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        InitializeResponse1 IDeleteRange.Initialize(InitializeRequest1 request) {
            return base.Channel.Initialize(request);
        }
        
        public void Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            InitializeRequest1 inValue = new InitializeRequest1();
            inValue.userCredentials = userCredentials;
            inValue.videoInputId = videoInputId;
            ((IDeleteRange)(this)).Initialize(inValue);
        }
        
        CancelResponse IDeleteRange.Cancel(CancelRequest request) {
            return base.Channel.Cancel(request);
        }
        
        public void Cancel() {
            CancelRequest inValue = new CancelRequest();
            ((IDeleteRange)(this)).Cancel(inValue);
        }
        
        GetStatusResponse IDeleteRange.GetStatus(GetStatusRequest request) {
            return base.Channel.GetStatus(request);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TaskStatus GetStatus(out int progress) {
            GetStatusRequest inValue = new GetStatusRequest();
            GetStatusResponse retVal = ((IDeleteRange)(this)).GetStatus(inValue);
            progress = retVal.progress;
            return retVal.status;
        }
        
        public void DeleteRange(System.DateTime from, System.DateTime to) {
            base.Channel.DeleteRange(from, to);
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSettings", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider", IsWrapped=true)]
    public class GetSettingsRequest1 {
        public GetSettingsRequest1() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSettingsResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider", IsWrapped=true)]
    public class GetSettingsResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider", Order=0)]
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings GetSettingsResult;
        
        public GetSettingsResponse1() {
        }
        
        public GetSettingsResponse1(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings GetSettingsResult) {
            this.GetSettingsResult = GetSettingsResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetSettings", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider", IsWrapped=true)]
    public class SetSettingsRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider", Order=0)]
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings notificationSettings;
        
        public SetSettingsRequest1() {
        }
        
        public SetSettingsRequest1(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings notificationSettings) {
            this.notificationSettings = notificationSettings;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetSettingsResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.INotificationProvider", IsWrapped=true)]
    public class SetSettingsResponse1 {
        public SetSettingsResponse1() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class DVRClient : System.ServiceModel.ClientBase<IDVR>, IDVR {
        public DVRClient() {
        }
        
        public DVRClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DVRClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DVRClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DVRClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        GetSettingsResponse1 IDVR.GetSettings(GetSettingsRequest1 request) {
            return base.Channel.GetSettings(request);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings GetSettings() {
            GetSettingsRequest1 inValue = new GetSettingsRequest1();
            GetSettingsResponse1 retVal = ((IDVR)(this)).GetSettings(inValue);
            return retVal.GetSettingsResult;
        }
        
        SetSettingsResponse1 IDVR.SetSettings(SetSettingsRequest1 request) {
            return base.Channel.SetSettings(request);
        }
        
        public void SetSettings(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings notificationSettings) {
            SetSettingsRequest1 inValue = new SetSettingsRequest1();
            inValue.notificationSettings = notificationSettings;
            ((IDVR)(this)).SetSettings(inValue);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DVRInfo Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials) {
            return base.Channel.Initialize(userCredentials);
        }
        
        public void SubscribeLiveStreams(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.LiveStreamRequest[] requests) {
            base.Channel.SubscribeLiveStreams(requests);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DVREvents GetEvents() {
            return base.Channel.GetEvents();
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.DatabaseInfo GetDatabaseInfo() {
            return base.Channel.GetDatabaseInfo();
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Initialize", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice", IsWrapped=true)]
    public class InitializeRequest2 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice", Order=0)]
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice", Order=1)]
        public System.Guid subDeviceId;
        
        public InitializeRequest2() {
        }
        
        public InitializeRequest2(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid subDeviceId) {
            this.userCredentials = userCredentials;
            this.subDeviceId = subDeviceId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InitializeResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice", IsWrapped=true)]
    public class InitializeResponse2 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice", Order=0)]
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo InitializeResult;
        
        public InitializeResponse2() {
        }
        
        public InitializeResponse2(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo InitializeResult) {
            this.InitializeResult = InitializeResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEvents", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice", IsWrapped=true)]
    public class GetEventsRequest {
        public GetEventsRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetEventsResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice", IsWrapped=true)]
    public class GetEventsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.ISubDevice", Order=0)]
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceEvents GetEventsResult;
        
        public GetEventsResponse() {
        }
        
        public GetEventsResponse(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceEvents GetEventsResult) {
            this.GetEventsResult = GetEventsResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class LiveAudioStreamClient : System.ServiceModel.ClientBase<ILiveAudioStream>, ILiveAudioStream {
        public LiveAudioStreamClient() {
        }
        
        public LiveAudioStreamClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LiveAudioStreamClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LiveAudioStreamClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LiveAudioStreamClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        GetSettingsResponse1 ILiveAudioStream.GetSettings(GetSettingsRequest1 request) {
            return base.Channel.GetSettings(request);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings GetSettings() {
            GetSettingsRequest1 inValue = new GetSettingsRequest1();
            GetSettingsResponse1 retVal = ((ILiveAudioStream)(this)).GetSettings(inValue);
            return retVal.GetSettingsResult;
        }
        
        SetSettingsResponse1 ILiveAudioStream.SetSettings(SetSettingsRequest1 request) {
            return base.Channel.SetSettings(request);
        }
        
        public void SetSettings(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings notificationSettings) {
            SetSettingsRequest1 inValue = new SetSettingsRequest1();
            inValue.notificationSettings = notificationSettings;
            ((ILiveAudioStream)(this)).SetSettings(inValue);
        }
        
        InitializeResponse2 ILiveAudioStream.Initialize(InitializeRequest2 request) {
            return base.Channel.Initialize(request);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid subDeviceId) {
            InitializeRequest2 inValue = new InitializeRequest2();
            inValue.userCredentials = userCredentials;
            inValue.subDeviceId = subDeviceId;
            InitializeResponse2 retVal = ((ILiveAudioStream)(this)).Initialize(inValue);
            return retVal.InitializeResult;
        }
        
        GetEventsResponse ILiveAudioStream.GetEvents(GetEventsRequest request) {
            return base.Channel.GetEvents(request);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceEvents GetEvents() {
            GetEventsRequest inValue = new GetEventsRequest();
            GetEventsResponse retVal = ((ILiveAudioStream)(this)).GetEvents(inValue);
            return retVal.GetEventsResult;
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] GetLiveItems(bool keyFramesOnly) {
            return base.Channel.GetLiveItems(keyFramesOnly);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] GetLiveItemsAndEvents(out Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceEvents events, bool keyFramesOnly) {
            return base.Channel.GetLiveItemsAndEvents(out events, keyFramesOnly);
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class LiveVideoStreamClient : System.ServiceModel.ClientBase<ILiveVideoStream>, ILiveVideoStream {
        public LiveVideoStreamClient() {
        }
        
        public LiveVideoStreamClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LiveVideoStreamClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LiveVideoStreamClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LiveVideoStreamClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        GetSettingsResponse1 ILiveVideoStream.GetSettings(GetSettingsRequest1 request) {
            return base.Channel.GetSettings(request);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings GetSettings() {
            GetSettingsRequest1 inValue = new GetSettingsRequest1();
            GetSettingsResponse1 retVal = ((ILiveVideoStream)(this)).GetSettings(inValue);
            return retVal.GetSettingsResult;
        }
        
        SetSettingsResponse1 ILiveVideoStream.SetSettings(SetSettingsRequest1 request) {
            return base.Channel.SetSettings(request);
        }
        
        public void SetSettings(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.NotificationSettings notificationSettings) {
            SetSettingsRequest1 inValue = new SetSettingsRequest1();
            inValue.notificationSettings = notificationSettings;
            ((ILiveVideoStream)(this)).SetSettings(inValue);
        }
        
        InitializeResponse2 ILiveVideoStream.Initialize(InitializeRequest2 request) {
            return base.Channel.Initialize(request);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid subDeviceId) {
            InitializeRequest2 inValue = new InitializeRequest2();
            inValue.userCredentials = userCredentials;
            inValue.subDeviceId = subDeviceId;
            InitializeResponse2 retVal = ((ILiveVideoStream)(this)).Initialize(inValue);
            return retVal.InitializeResult;
        }
        
        GetEventsResponse ILiveVideoStream.GetEvents(GetEventsRequest request) {
            return base.Channel.GetEvents(request);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceEvents GetEvents() {
            GetEventsRequest inValue = new GetEventsRequest();
            GetEventsResponse retVal = ((ILiveVideoStream)(this)).GetEvents(inValue);
            return retVal.GetEventsResult;
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] GetLiveItems(bool keyFramesOnly) {
            return base.Channel.GetLiveItems(keyFramesOnly);
        }
        
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] GetLiveItemsAndEvents(out Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceEvents events, bool keyFramesOnly) {
            return base.Channel.GetLiveItemsAndEvents(out events, keyFramesOnly);
        }
    }
}
