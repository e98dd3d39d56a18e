// WCF client parts of the DVR service (svcutil style): the message contracts of the playback
// services and the clients that ServiceReferences.cs does not declare.
namespace Ixdalin.VideoSDK5.PelvaBex.DVRProxy {
    using Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IProtectRange;
    using Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IPTZService;
    using Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IRelayDevice;
    using Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.ISystemInfo;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Initialize", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", IsWrapped=true)]
    public class InitializeRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", Order=0)]
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", Order=1)]
        public System.Guid videoInputId;

        public InitializeRequest() {
        }

        public InitializeRequest(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            this.userCredentials = userCredentials;
            this.videoInputId = videoInputId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InitializeResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", IsWrapped=true)]
    public class InitializeResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", Order=0)]
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings InitializeResult;

        public InitializeResponse() {
        }

        public InitializeResponse(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings InitializeResult) {
            this.InitializeResult = InitializeResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSettings", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", IsWrapped=true)]
    public class GetSettingsRequest {
        public GetSettingsRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSettingsResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", IsWrapped=true)]
    public class GetSettingsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", Order=0)]
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings GetSettingsResult;

        public GetSettingsResponse() {
        }

        public GetSettingsResponse(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings GetSettingsResult) {
            this.GetSettingsResult = GetSettingsResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetSettings", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", IsWrapped=true)]
    public class SetSettingsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", Order=0)]
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings playbackSettings;

        public SetSettingsRequest() {
        }

        public SetSettingsRequest(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings playbackSettings) {
            this.playbackSettings = playbackSettings;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetSettingsResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", IsWrapped=true)]
    public class SetSettingsResponse {
        public SetSettingsResponse() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFirstTimeStamp", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", IsWrapped=true)]
    public class GetFirstTimeStampRequest {
        public GetFirstTimeStampRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFirstTimeStampResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", IsWrapped=true)]
    public class GetFirstTimeStampResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", Order=0)]
        public bool GetFirstTimeStampResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", Order=1)]
        public System.DateTime timeStamp;

        public GetFirstTimeStampResponse() {
        }

        public GetFirstTimeStampResponse(bool GetFirstTimeStampResult, System.DateTime timeStamp) {
            this.GetFirstTimeStampResult = GetFirstTimeStampResult;
            this.timeStamp = timeStamp;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastTimeStamp", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", IsWrapped=true)]
    public class GetLastTimeStampRequest {
        public GetLastTimeStampRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastTimeStampResponse", WrapperNamespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", IsWrapped=true)]
    public class GetLastTimeStampResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", Order=0)]
        public bool GetLastTimeStampResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Ixdalin.VideoSDKs.DVR.DVRService.ServiceContracts.IPlayback", Order=1)]
        public System.DateTime timeStamp;

        public GetLastTimeStampResponse() {
        }

        public GetLastTimeStampResponse(bool GetLastTimeStampResult, System.DateTime timeStamp) {
            this.GetLastTimeStampResult = GetLastTimeStampResult;
            this.timeStamp = timeStamp;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class AppDataQueryClient : System.ServiceModel.ClientBase<IAppDataQuery>, IAppDataQuery {
        public AppDataQueryClient() {
        }

        public AppDataQueryClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public AppDataQueryClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public AppDataQueryClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public AppDataQueryClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public void Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            base.Channel.Initialize(userCredentials, videoInputId);
        }

        public string[] GetFieldNames() {
            return base.Channel.GetFieldNames();
        }

        public void Execute(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataField[] fieldsToSearch, System.DateTime from, System.DateTime to) {
            base.Channel.Execute(fieldsToSearch, from, to);
        }

        public void Cancel() {
            base.Channel.Cancel();
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TaskStatus GetStatus(out int progress, out int hitcount) {
            return base.Channel.GetStatus(out progress, out hitcount);
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataQueryHit[] GetHits(int from, int to) {
            return base.Channel.GetHits(from, to);
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class AppDataPlaybackClient : System.ServiceModel.ClientBase<IAppDataPlayback>, IAppDataPlayback {
        public AppDataPlaybackClient() {
        }

        public AppDataPlaybackClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public AppDataPlaybackClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public AppDataPlaybackClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public AppDataPlaybackClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        InitializeResponse IAppDataPlayback.Initialize(InitializeRequest request) {
            return base.Channel.Initialize(request);
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            InitializeRequest inValue = new InitializeRequest();
            inValue.userCredentials = userCredentials;
            inValue.videoInputId = videoInputId;
            InitializeResponse retVal = ((IAppDataPlayback)(this)).Initialize(inValue);
            return retVal.InitializeResult;
        }

        GetSettingsResponse IAppDataPlayback.GetSettings(GetSettingsRequest request) {
            return base.Channel.GetSettings(request);
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings GetSettings() {
            GetSettingsRequest inValue = new GetSettingsRequest();
            GetSettingsResponse retVal = ((IAppDataPlayback)(this)).GetSettings(inValue);
            return retVal.GetSettingsResult;
        }

        SetSettingsResponse IAppDataPlayback.SetSettings(SetSettingsRequest request) {
            return base.Channel.SetSettings(request);
        }

        public void SetSettings(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings playbackSettings) {
            SetSettingsRequest inValue = new SetSettingsRequest();
            inValue.playbackSettings = playbackSettings;
            ((IAppDataPlayback)(this)).SetSettings(inValue);
        }

        GetFirstTimeStampResponse IAppDataPlayback.GetFirstTimeStamp(GetFirstTimeStampRequest request) {
            return base.Channel.GetFirstTimeStamp(request);
        }

        public bool GetFirstTimeStamp(out System.DateTime timeStamp) {
            GetFirstTimeStampRequest inValue = new GetFirstTimeStampRequest();
            GetFirstTimeStampResponse retVal = ((IAppDataPlayback)(this)).GetFirstTimeStamp(inValue);
            timeStamp = retVal.timeStamp;
            return retVal.GetFirstTimeStampResult;
        }

        GetLastTimeStampResponse IAppDataPlayback.GetLastTimeStamp(GetLastTimeStampRequest request) {
            return base.Channel.GetLastTimeStamp(request);
        }

        public bool GetLastTimeStamp(out System.DateTime timeStamp) {
            GetLastTimeStampRequest inValue = new GetLastTimeStampRequest();
            GetLastTimeStampResponse retVal = ((IAppDataPlayback)(this)).GetLastTimeStamp(inValue);
            timeStamp = retVal.timeStamp;
            return retVal.GetLastTimeStampResult;
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] MoveFirst() {
            return base.Channel.MoveFirst();
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] MoveNext() {
            return base.Channel.MoveNext();
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] MoveTo(System.DateTime timeStamp) {
            return base.Channel.MoveTo(timeStamp);
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] MovePrevious() {
            return base.Channel.MovePrevious();
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] MoveLast() {
            return base.Channel.MoveLast();
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class VideoPlaybackClient : System.ServiceModel.ClientBase<IVideoPlayback>, IVideoPlayback {
        public VideoPlaybackClient() {
        }

        public VideoPlaybackClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public VideoPlaybackClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public VideoPlaybackClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public VideoPlaybackClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        InitializeResponse IVideoPlayback.Initialize(InitializeRequest request) {
            return base.Channel.Initialize(request);
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            InitializeRequest inValue = new InitializeRequest();
            inValue.userCredentials = userCredentials;
            inValue.videoInputId = videoInputId;
            InitializeResponse retVal = ((IVideoPlayback)(this)).Initialize(inValue);
            return retVal.InitializeResult;
        }

        GetSettingsResponse IVideoPlayback.GetSettings(GetSettingsRequest request) {
            return base.Channel.GetSettings(request);
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings GetSettings() {
            GetSettingsRequest inValue = new GetSettingsRequest();
            GetSettingsResponse retVal = ((IVideoPlayback)(this)).GetSettings(inValue);
            return retVal.GetSettingsResult;
        }

        SetSettingsResponse IVideoPlayback.SetSettings(SetSettingsRequest request) {
            return base.Channel.SetSettings(request);
        }

        public void SetSettings(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PlaybackSettings playbackSettings) {
            SetSettingsRequest inValue = new SetSettingsRequest();
            inValue.playbackSettings = playbackSettings;
            ((IVideoPlayback)(this)).SetSettings(inValue);
        }

        GetFirstTimeStampResponse IVideoPlayback.GetFirstTimeStamp(GetFirstTimeStampRequest request) {
            return base.Channel.GetFirstTimeStamp(request);
        }

        public bool GetFirstTimeStamp(out System.DateTime timeStamp) {
            GetFirstTimeStampRequest inValue = new GetFirstTimeStampRequest();
            GetFirstTimeStampResponse retVal = ((IVideoPlayback)(this)).GetFirstTimeStamp(inValue);
            timeStamp = retVal.timeStamp;
            return retVal.GetFirstTimeStampResult;
        }

        GetLastTimeStampResponse IVideoPlayback.GetLastTimeStamp(GetLastTimeStampRequest request) {
            return base.Channel.GetLastTimeStamp(request);
        }

        public bool GetLastTimeStamp(out System.DateTime timeStamp) {
            GetLastTimeStampRequest inValue = new GetLastTimeStampRequest();
            GetLastTimeStampResponse retVal = ((IVideoPlayback)(this)).GetLastTimeStamp(inValue);
            timeStamp = retVal.timeStamp;
            return retVal.GetLastTimeStampResult;
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] MoveFirst() {
            return base.Channel.MoveFirst();
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] MoveNext() {
            return base.Channel.MoveNext();
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] MoveTo(System.DateTime timeStamp) {
            return base.Channel.MoveTo(timeStamp);
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] MovePrevious() {
            return base.Channel.MovePrevious();
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] MoveLast() {
            return base.Channel.MoveLast();
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class MotionQueryClient : System.ServiceModel.ClientBase<IMotionQuery>, IMotionQuery {
        public MotionQueryClient() {
        }

        public MotionQueryClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public MotionQueryClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public MotionQueryClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public MotionQueryClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public void Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            base.Channel.Initialize(userCredentials, videoInputId);
        }

        public void Execute(bool[] detectorCells, System.DateTime from, System.DateTime to) {
            base.Channel.Execute(detectorCells, from, to);
        }

        public void Cancel() {
            base.Channel.Cancel();
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TaskStatus GetStatus(out int progress, out int hitcount) {
            return base.Channel.GetStatus(out progress, out hitcount);
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.MotionQueryHit[] GetHits(int from, int to) {
            return base.Channel.GetHits(from, to);
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class ProtectRangeClient : System.ServiceModel.ClientBase<IProtectRange>, IProtectRange {
        public ProtectRangeClient() {
        }

        public ProtectRangeClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public ProtectRangeClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public ProtectRangeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public ProtectRangeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        InitializeResponse1 IProtectRange.Initialize(InitializeRequest1 request) {
            return base.Channel.Initialize(request);
        }

        public void Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            InitializeRequest1 inValue = new InitializeRequest1();
            inValue.userCredentials = userCredentials;
            inValue.videoInputId = videoInputId;
            ((IProtectRange)(this)).Initialize(inValue);
        }

        CancelResponse IProtectRange.Cancel(CancelRequest request) {
            return base.Channel.Cancel(request);
        }

        public void Cancel() {
            CancelRequest inValue = new CancelRequest();
            ((IProtectRange)(this)).Cancel(inValue);
        }

        GetStatusResponse IProtectRange.GetStatus(GetStatusRequest request) {
            return base.Channel.GetStatus(request);
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TaskStatus GetStatus(out int progress) {
            GetStatusRequest inValue = new GetStatusRequest();
            GetStatusResponse retVal = ((IProtectRange)(this)).GetStatus(inValue);
            progress = retVal.progress;
            return retVal.status;
        }

        public void ProtectRange(System.DateTime from, System.DateTime to, bool protect) {
            base.Channel.ProtectRange(from, to, protect);
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class PTZServiceClient : System.ServiceModel.ClientBase<IPTZService>, IPTZService {
        public PTZServiceClient() {
        }

        public PTZServiceClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public PTZServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public PTZServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public PTZServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.PTZDeviceInfo Initialize(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid videoInputId) {
            return base.Channel.Initialize(userCredentials, videoInputId);
        }

        public void Focus(int FocusSpeed) {
            base.Channel.Focus(FocusSpeed);
        }

        public void Iris(int IrisSpeed) {
            base.Channel.Iris(IrisSpeed);
        }

        public void Zoom(int ZoomSpeed) {
            base.Channel.Zoom(ZoomSpeed);
        }

        public void Move(int PanSpeed, int TiltSpeed) {
            base.Channel.Move(PanSpeed, TiltSpeed);
        }

        public void MoveToPreposition(string preposition) {
            base.Channel.MoveToPreposition(preposition);
        }

        public void SendCommand(string command) {
            base.Channel.SendCommand(command);
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class RelayServiceClient : System.ServiceModel.ClientBase<IRelayService>, IRelayService {
        public RelayServiceClient() {
        }

        public RelayServiceClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public RelayServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public RelayServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public RelayServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public void SwitchOn(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid relayId) {
            base.Channel.SwitchOn(userCredentials, relayId);
        }

        public void SwitchOff(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials userCredentials, System.Guid relayId) {
            base.Channel.SwitchOff(userCredentials, relayId);
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class SystemInfoClient : System.ServiceModel.ClientBase<ISystemInfo>, ISystemInfo {
        public SystemInfoClient() {
        }

        public SystemInfoClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public SystemInfoClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public SystemInfoClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public SystemInfoClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public System.Version GetVersion() {
            return base.Channel.GetVersion();
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TimeZoneInfo GetTimeZoneInfo() {
            return base.Channel.GetTimeZoneInfo();
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.Win32TimeZoneInfo GetWin32TimeZoneInfo() {
            return base.Channel.GetWin32TimeZoneInfo();
        }

        public System.DateTime GetCurrentUniversalTime() {
            return base.Channel.GetCurrentUniversalTime();
        }
    }
}
