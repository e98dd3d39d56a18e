// Plain stand-in for the DVR service (a recorder that commands cameras, which this repository does not
// contain). It hosts the DVR proxy's service contracts over net.tcp (security off, as the proxy's binding is)
// in Mono's WCF: one camera (video input with PTZ and its audio input), one relay wired to one alarm input. The
// camera "records" a generated frame every FrameIntervalMs into an in-memory archive; live frames, state
// changes, playback, timeline, motion and app-data queries and delete/protect/authentify ranges all work on
// that archive. Credentials are compared with the ones the server was started with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Threading;
using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
using Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IArchive;
using Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IProtectRange;
using Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IPTZService;
using Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.IRelayDevice;
using Ixdalin.VideoSDK5.PelvaBex.DVRProxy.DVRService.ServiceContracts.ISystemInfo;
using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;

namespace DvrServer
{
    /// <summary>One recorded frame with its motion cells, app data and protection flag.</summary>
    public class Recording
    {
        public ImageItem Image;
        public AudioItem Audio;
        public AppDataRecord AppData;
        public bool Protected;
    }

    /// <summary>The recorder's state: devices, archive, pending events.</summary>
    public class DvrState : IDisposable
    {
        public const int MotionDim = 4;
        public readonly string UserName;
        public readonly string Password;
        public readonly int FrameIntervalMs;
        public readonly VideoInputInfo Camera;
        public readonly AudioInputInfo Microphone;
        public readonly RelayInfo Relay;
        public readonly AlarmInputInfo AlarmInput;
        public readonly List<Recording> Archive = new List<Recording>();
        public readonly List<string> PtzLog = new List<string>();
        private readonly List<SubDeviceInfo> changes = new List<SubDeviceInfo>();
        private readonly Timer recorder;
        private int frameNumber;

        public DvrState(string userName, string password, int frameIntervalMs)
        {
            UserName = userName;
            Password = password;
            FrameIntervalMs = frameIntervalMs;
            DateTime now = DateTime.Now;
            Microphone = new AudioInputInfo { Id = Guid.NewGuid(), Name = "Microphone 1", Description = "AudioInput", DeviceType = SubDeviceType.AudioInput, Status = AudioInputStatus.OK, TimeStamp = now };
            Camera = new VideoInputInfo
            {
                Id = Guid.NewGuid(), Name = "Camera 1", Description = "CameraType_VCS", DeviceType = SubDeviceType.VideoInput, TimeStamp = now,
                SignalPresence = VideoInputSignalPresence.Present, SignalQuality = VideoInputSignalQuality.OK, MotionDetection = MotionDetection.NotDetected,
                RecordingMode = RecordingMode.Continuous, EncodingType = VideoComprType.Jpeg, AudioInputInfo = Microphone,
                UserPermissions = UserPermissions.LiveStreams | UserPermissions.ImagePlayback | UserPermissions.AppData | UserPermissions.DeleteRecordedData | UserPermissions.ProtectRecordedData | UserPermissions.PTZControl,
                PTZControlInfo = new PTZDeviceInfo { Commands = new[] { "Wiper", "Light" }, Prepositions = new[] { "Door", "Gate" } },
            };
            Relay = new RelayInfo { Id = Guid.NewGuid(), Name = "Relay 1", Description = "Relay", DeviceType = SubDeviceType.Relay, Status = RelayStatus.Off, TimeStamp = now };
            AlarmInput = new AlarmInputInfo { Id = Guid.NewGuid(), Name = "Alarm input 1", Description = "AlarmInput", DeviceType = SubDeviceType.AlarmInput, Status = AlarmInputStatus.Off, TimeStamp = now };
            recorder = new Timer(state => Record(DateTime.Now), null, 0, frameIntervalMs);
        }

        public SubDeviceInfo[] SubDevices
        {
            get { return new SubDeviceInfo[] { Camera, Microphone, Relay, AlarmInput }; }
        }

        public SubDeviceInfo Find(Guid id)
        {
            SubDeviceInfo info = SubDevices.FirstOrDefault(d => d.Id == id);
            if (info == null)
            {
                throw new FaultException<InvalidSubDeviceIdException>(new InvalidSubDeviceIdException { Message = "Unknown sub-device", SubDeviceId = id });
            }
            return info;
        }

        public void CheckUser(UserCredentials user)
        {
            if (user == null || user.Name != UserName || user.Password != Password)
            {
                throw new FaultException<WrongUserCredentialsException>(new WrongUserCredentialsException { Message = "Wrong user name or password" }, "Wrong user name or password");
            }
        }

        /// <summary>
        /// Records one frame: the camera image (a moving 1-cell "object" gives the motion cells), a
        /// matching audio block and an app-data record naming the frame.
        /// </summary>
        public Recording Record(DateTime time)
        {
            lock (Archive)
            {
                int n = ++frameNumber;
                byte[] motion = new byte[MotionDim * MotionDim];
                motion[n % motion.Length] = 1;
                Recording rec = new Recording
                {
                    Image = new ImageItem { TimeStamp = time, FrameNumber = n, IsKeyItem = n % 5 == 1, ComprType = VideoComprType.Jpeg, Data = Encoding.ASCII.GetBytes(Camera.Name + " frame " + n),
                        MotionInfo = new MotionDetectionInfo { DetectionType = MotionDetectionType.MotionPlus, DimX = MotionDim, DimY = MotionDim, MotionData = motion } },
                    Audio = new AudioItem { TimeStamp = time, IsKeyItem = true, ComprType = AudioComprType.G711a, SampleType = AudioSampleType.K8b16m, Data = new byte[160] },
                    AppData = new AppDataRecord { Name = "Frame", DeviceId = 1, DeviceTimeStamp = time, StartTimeOfAlarm = time, EndTimeOfAlarm = time,
                        AppDataFields = new[] { new AppDataField { Name = "Frame", Value = n.ToString() } } },
                };
                Archive.Add(rec);
                Monitor.PulseAll(Archive);
                return rec;
            }
        }

        public List<Recording> Range(DateTime from, DateTime to)
        {
            lock (Archive)
            {
                return Archive.Where(r => r.Image.TimeStamp >= from && r.Image.TimeStamp <= to).ToList();
            }
        }

        public void Changed(SubDeviceInfo info)
        {
            info.TimeStamp = DateTime.Now;
            lock (changes)
            {
                changes.Add(info);
            }
        }

        public SubDeviceInfo[] TakeChanges()
        {
            lock (changes)
            {
                SubDeviceInfo[] result = changes.ToArray();
                changes.Clear();
                return result;
            }
        }

        /// <summary>Waits up to the timeout for frames newer than the given one.</summary>
        public Recording[] FramesAfter(int lastFrame, int timeoutMs)
        {
            lock (Archive)
            {
                if (Archive.Count == 0 || Archive[Archive.Count - 1].Image.FrameNumber <= lastFrame)
                {
                    Monitor.Wait(Archive, timeoutMs);
                }
                return Archive.Where(r => r.Image.FrameNumber > lastFrame).ToArray();
            }
        }

        public void Dispose()
        {
            recorder.Dispose();
        }
    }

    public class DvrService
    {
        internal static DvrState State;
        private readonly Dictionary<Guid, LiveStreamRequest> subscriptions = new Dictionary<Guid, LiveStreamRequest>();
        private int lastFrame;

        public DVRInfo Initialize(UserCredentials userCredentials)
        {
            State.CheckUser(userCredentials);
            lock (State.Archive)
            {
                lastFrame = State.Archive.Count == 0 ? 0 : State.Archive[State.Archive.Count - 1].Image.FrameNumber;
            }
            return new DVRInfo { Version = new Version(1, 0), SubDevices = State.SubDevices };
        }

        public void SubscribeLiveStreams(LiveStreamRequest[] requests)
        {
            lock (subscriptions)
            {
                subscriptions.Clear();
                foreach (LiveStreamRequest request in requests ?? new LiveStreamRequest[0])
                {
                    State.Find(request.SubDeviceId);
                    subscriptions[request.SubDeviceId] = request;
                }
            }
        }

        public DVREvents GetEvents()
        {
            Recording[] frames = State.FramesAfter(lastFrame, 100);
            if (frames.Length > 0)
            {
                lastFrame = frames[frames.Length - 1].Image.FrameNumber;
            }
            List<LiveStreamEvent> live = new List<LiveStreamEvent>();
            lock (subscriptions)
            {
                foreach (LiveStreamRequest request in subscriptions.Values)
                {
                    MediaItem[] items = request.SubDeviceId == State.Camera.Id
                        ? frames.Select(f => f.Image).Where(i => !request.KeyFramesOnly || i.IsKeyItem).ToArray<MediaItem>()
                        : request.SubDeviceId == State.Microphone.Id ? frames.Select(f => f.Audio).ToArray<MediaItem>() : new MediaItem[0];
                    if (items.Length > 0)
                    {
                        live.Add(new LiveStreamEvent { SubDeviceId = request.SubDeviceId, MediaItems = items });
                    }
                }
            }
            SubDeviceInfo[] changes = State.TakeChanges();
            return new DVREvents
            {
                LiveStreamEvents = live.ToArray(),
                SubDeviceEvents = changes.Length == 0 ? null : new[] { new SubDeviceEvents { Events = changes } },
            };
        }

        public DatabaseInfo GetDatabaseInfo()
        {
            return new DatabaseInfo();
        }

        public GetSettingsResponse1 GetSettings(GetSettingsRequest1 request)
        {
            return new GetSettingsResponse1(new NotificationSettings());
        }

        public SetSettingsResponse1 SetSettings(SetSettingsRequest1 request)
        {
            return new SetSettingsResponse1();
        }
    }

    public class RelayService
    {
        public void SwitchOn(UserCredentials userCredentials, Guid relayId)
        {
            Switch(userCredentials, relayId, RelayStatus.On);
        }

        public void SwitchOff(UserCredentials userCredentials, Guid relayId)
        {
            Switch(userCredentials, relayId, RelayStatus.Off);
        }

        private static void Switch(UserCredentials user, Guid relayId, RelayStatus status)
        {
            DvrService.State.CheckUser(user);
            RelayInfo relay = (RelayInfo)DvrService.State.Find(relayId);
            relay.Status = status;
            DvrService.State.Changed(relay);
            Console.WriteLine("Relay " + relay.Name + " " + status);
            // The stand-in's relay output is wired to its alarm input.
            AlarmInputInfo alarmInput = DvrService.State.AlarmInput;
            alarmInput.Status = status == RelayStatus.On ? AlarmInputStatus.On : AlarmInputStatus.Off;
            DvrService.State.Changed(alarmInput);
        }
    }

    public class SystemInfoService
    {
        public Version GetVersion()
        {
            return new Version(1, 0);
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TimeZoneInfo GetTimeZoneInfo()
        {
            return new Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TimeZoneInfo();
        }

        public Win32TimeZoneInfo GetWin32TimeZoneInfo()
        {
            System.TimeZoneInfo zone = System.TimeZoneInfo.Local;
            return new Win32TimeZoneInfo
            {
                Id = 0,
                Bias = -(int)zone.BaseUtcOffset.TotalMinutes,
                StandardName = zone.StandardName,
                DaylightName = zone.DaylightName,
                StandardDate = new SystemTime(),
                DaylightDate = new SystemTime(),
            };
        }

        public DateTime GetCurrentUniversalTime()
        {
            return DateTime.UtcNow;
        }
    }

    /// <summary>Base of the per-session services that act on the camera's archive.</summary>
    public abstract class CameraSession
    {
        protected void Open(UserCredentials user, Guid videoInputId)
        {
            DvrService.State.CheckUser(user);
            if (DvrService.State.Find(videoInputId).DeviceType != SubDeviceType.VideoInput)
            {
                throw new FaultException<InvalidSubDeviceIdException>(new InvalidSubDeviceIdException { Message = "Not a video input", SubDeviceId = videoInputId });
            }
        }

        protected static DvrState State
        {
            get { return DvrService.State; }
        }
    }

    public class PtzService : CameraSession
    {
        public PTZDeviceInfo Initialize(UserCredentials userCredentials, Guid videoInputId)
        {
            Open(userCredentials, videoInputId);
            return State.Camera.PTZControlInfo;
        }

        private void Log(string command)
        {
            lock (State.PtzLog)
            {
                State.PtzLog.Add(command);
            }
            Console.WriteLine("PTZ " + command);
        }

        public void Focus(int FocusSpeed) { Log("Focus " + FocusSpeed); }
        public void Iris(int IrisSpeed) { Log("Iris " + IrisSpeed); }
        public void Zoom(int ZoomSpeed) { Log("Zoom " + ZoomSpeed); }
        public void Move(int PanSpeed, int TiltSpeed) { Log("Move " + PanSpeed + " " + TiltSpeed); }

        public void MoveToPreposition(string preposition)
        {
            if (!State.Camera.PTZControlInfo.Prepositions.Contains(preposition))
            {
                throw new FaultException("Unknown preposition " + preposition);
            }
            Log("Preposition " + preposition);
        }

        public void SendCommand(string command)
        {
            if (!State.Camera.PTZControlInfo.Commands.Contains(command))
            {
                throw new FaultException("Unknown command " + command);
            }
            Log("Command " + command);
        }
    }

    public class PlaybackInfoService : CameraSession
    {
        private static readonly Dictionary<Granularity, TimeSpan> Steps = new Dictionary<Granularity, TimeSpan>
        {
            { Granularity.Day, TimeSpan.FromDays(1) }, { Granularity.Hour, TimeSpan.FromHours(1) }, { Granularity.TenMinutes, TimeSpan.FromMinutes(10) },
            { Granularity.Minute, TimeSpan.FromMinutes(1) }, { Granularity.TenSeconds, TimeSpan.FromSeconds(10) }, { Granularity.Second, TimeSpan.FromSeconds(1) },
        };

        public void Initialize(UserCredentials userCredentials, Guid videoInputId)
        {
            Open(userCredentials, videoInputId);
        }

        public TimelineItem[] GetTimeLineInfo(DateTime from, Granularity granularity, int itemCount)
        {
            TimeSpan step = Steps[granularity];
            TimelineItem[] items = new TimelineItem[Math.Max(0, itemCount)];
            foreach (Recording rec in State.Range(from, from + TimeSpan.FromTicks(step.Ticks * itemCount)))
            {
                long slot = (rec.Image.TimeStamp - from).Ticks / step.Ticks;
                if (slot < items.Length)
                {
                    items[slot] |= TimelineItem.Video | TimelineItem.Audio | TimelineItem.AppData | TimelineItem.ContinuousRecording
                        | (rec.Protected ? TimelineItem.Protected : TimelineItem.None);
                }
            }
            return items;
        }

        public bool GetNextEvent(out DateTime resultTimestamp, EventType eventType, DateTime referenceTimestamp)
        {
            Recording rec = State.Range(referenceTimestamp.AddTicks(1), DateTime.MaxValue).FirstOrDefault(r => Matches(r, eventType));
            resultTimestamp = rec != null ? rec.Image.TimeStamp : referenceTimestamp;
            return rec != null;
        }

        public bool GetPreviousEvent(out DateTime resultTimestamp, EventType eventType, DateTime referenceTimestamp)
        {
            Recording rec = State.Range(DateTime.MinValue, referenceTimestamp.AddTicks(-1)).LastOrDefault(r => Matches(r, eventType));
            resultTimestamp = rec != null ? rec.Image.TimeStamp : referenceTimestamp;
            return rec != null;
        }

        private static bool Matches(Recording rec, EventType eventType)
        {
            switch (eventType)
            {
                case EventType.Continuous:
                    return true;
                case EventType.Protected:
                    return rec.Protected;
                case EventType.Motion:
                    return rec.Image.MotionInfo.MotionData.Any(b => b != 0);
                default:
                    return false;
            }
        }

        public PlaybackInfo GetPlaybackInfo()
        {
            return new PlaybackInfo();
        }

        public int GetResolutionOfDetectorCells(out int vertical)
        {
            vertical = DvrState.MotionDim;
            return DvrState.MotionDim;
        }
    }

    /// <summary>A cursor over the archive in batches, for the playback services.</summary>
    public abstract class PlaybackSession<T> : CameraSession
    {
        private const int BatchSize = 10;
        private PlaybackSettings settings = new PlaybackSettings();
        private int position;

        protected abstract T Select(Recording rec);

        protected InitializeResponse Init(InitializeRequest request)
        {
            Open(request.userCredentials, request.videoInputId);
            return new InitializeResponse(settings);
        }

        public GetSettingsResponse GetSettings(GetSettingsRequest request)
        {
            return new GetSettingsResponse(settings);
        }

        public SetSettingsResponse SetSettings(SetSettingsRequest request)
        {
            settings = request.playbackSettings ?? new PlaybackSettings();
            return new SetSettingsResponse();
        }

        private List<Recording> Items()
        {
            lock (State.Archive)
            {
                return State.Archive.Where(r => !settings.KeyItemsOnly || r.Image.IsKeyItem).ToList();
            }
        }

        public GetFirstTimeStampResponse GetFirstTimeStamp(GetFirstTimeStampRequest request)
        {
            List<Recording> items = Items();
            return items.Count == 0 ? new GetFirstTimeStampResponse(false, DateTime.MaxValue) : new GetFirstTimeStampResponse(true, items[0].Image.TimeStamp);
        }

        public GetLastTimeStampResponse GetLastTimeStamp(GetLastTimeStampRequest request)
        {
            List<Recording> items = Items();
            return items.Count == 0 ? new GetLastTimeStampResponse(false, DateTime.MinValue) : new GetLastTimeStampResponse(true, items[items.Count - 1].Image.TimeStamp);
        }

        private T[] Batch(int start)
        {
            List<Recording> items = Items();
            position = Math.Max(0, Math.Min(start, items.Count));
            T[] batch = items.Skip(position).Take(BatchSize).Select(Select).ToArray();
            position += batch.Length;
            return batch;
        }

        public T[] MoveFirst() { return Batch(0); }
        public T[] MoveNext() { return Batch(position); }
        public T[] MovePrevious() { return Batch(position - 2 * BatchSize); }
        public T[] MoveLast() { return Batch(Items().Count - BatchSize); }

        public T[] MoveTo(DateTime timeStamp)
        {
            List<Recording> items = Items();
            int index = items.FindIndex(r => r.Image.TimeStamp >= timeStamp);
            return Batch(index < 0 ? items.Count : index);
        }
    }

    public class VideoPlaybackService : PlaybackSession<ImageItem>
    {
        protected override ImageItem Select(Recording rec) { return rec.Image; }
        public InitializeResponse Initialize(InitializeRequest request) { return Init(request); }
    }

    public class AudioPlaybackService : PlaybackSession<AudioItem>
    {
        protected override AudioItem Select(Recording rec) { return rec.Audio; }
        public InitializeResponse Initialize(InitializeRequest request) { return Init(request); }
    }

    public class AppDataPlaybackService : PlaybackSession<AppDataRecord>
    {
        protected override AppDataRecord Select(Recording rec) { return rec.AppData; }
        public InitializeResponse Initialize(InitializeRequest request) { return Init(request); }
    }

    /// <summary>Range operations run at once; their status is Completed with progress 100.</summary>
    public abstract class RangeSession : CameraSession
    {
        public InitializeResponse1 Initialize(InitializeRequest1 request)
        {
            Open(request.userCredentials, request.videoInputId);
            return new InitializeResponse1();
        }

        public CancelResponse Cancel(CancelRequest request)
        {
            return new CancelResponse();
        }

        public GetStatusResponse GetStatus(GetStatusRequest request)
        {
            return new GetStatusResponse(TaskStatus.Completed, 100);
        }
    }

    public class DeleteRangeService : RangeSession
    {
        /// <summary>Protected recordings are kept.</summary>
        public void DeleteRange(DateTime from, DateTime to)
        {
            lock (State.Archive)
            {
                int deleted = State.Archive.RemoveAll(r => !r.Protected && r.Image.TimeStamp >= from && r.Image.TimeStamp <= to);
                Console.WriteLine("Deleted " + deleted + " recordings");
            }
        }
    }

    public class ProtectRangeService : RangeSession
    {
        public void ProtectRange(DateTime from, DateTime to, bool protect)
        {
            List<Recording> range = State.Range(from, to);
            foreach (Recording rec in range)
            {
                rec.Protected = protect;
            }
            Console.WriteLine((protect ? "Protected " : "Unprotected ") + range.Count + " recordings");
        }
    }

    /// <summary>
    /// Checks that the frame numbers in the range follow each other; the first gap is reported as
    /// a manipulated video recording.
    /// </summary>
    public class AuthentifyRangeService : RangeSession
    {
        private Recording manipulated;

        public void AuthentifyRange(DateTime from, DateTime to)
        {
            List<Recording> range = State.Range(from, to);
            manipulated = range.Skip(1).Where((r, i) => r.Image.FrameNumber != range[i].Image.FrameNumber + 1).FirstOrDefault();
        }

        public bool GetManipulated(out RecType recType, out DateTime timeStamp)
        {
            recType = RecType.Video;
            timeStamp = manipulated != null ? manipulated.Image.TimeStamp : default(DateTime);
            return manipulated != null;
        }
    }

    /// <summary>Queries run at once on Execute; hits are read in pages.</summary>
    public abstract class QuerySession<THit> : CameraSession
    {
        protected List<THit> hits = new List<THit>();

        public void Initialize(UserCredentials userCredentials, Guid videoInputId)
        {
            Open(userCredentials, videoInputId);
        }

        public void Cancel()
        {
        }

        public TaskStatus GetStatus(out int progress, out int hitcount)
        {
            progress = 100;
            hitcount = hits.Count;
            return TaskStatus.Completed;
        }

        public THit[] GetHits(int from, int to)
        {
            return hits.Skip(Math.Max(0, from)).Take(Math.Max(0, to - from + 1)).ToArray();
        }
    }

    public class MotionQueryService : QuerySession<MotionQueryHit>
    {
        /// <summary>A hit is a frame with motion in one of the selected detector cells.</summary>
        public void Execute(bool[] detectorCells, DateTime from, DateTime to)
        {
            hits = State.Range(from, to)
                .Where(r => r.Image.MotionInfo.MotionData.Where((b, i) => b != 0 && i < detectorCells.Length && detectorCells[i]).Any())
                .Select(r => new MotionQueryHit { From = r.Image.TimeStamp, To = r.Image.TimeStamp })
                .ToList();
        }
    }

    public class AppDataQueryService : QuerySession<AppDataQueryHit>
    {
        public string[] GetFieldNames()
        {
            return new[] { "Frame" };
        }

        /// <summary>A hit is a record whose fields contain every searched field's value.</summary>
        public void Execute(AppDataField[] fieldsToSearch, DateTime from, DateTime to)
        {
            hits = State.Range(from, to)
                .Where(r => fieldsToSearch.All(f => r.AppData.AppDataFields.Any(a => a.Name == f.Name && (a.Value ?? "").Contains(f.Value ?? ""))))
                .Select(r => new AppDataQueryHit { From = r.AppData.StartTimeOfAlarm, To = r.AppData.EndTimeOfAlarm, AppDataFields = r.AppData.AppDataFields })
                .ToList();
        }
    }

    /// <summary>
    /// The one service object per session that Mono's WCF hosts for all contracts: several
    /// ServiceHosts cannot share the net.tcp port there, one host with an endpoint per contract can.
    /// Each contract is handed to its own part below.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class DvrStandIn : IDVR, IRelayService, ISystemInfo, IPTZService, IPlaybackInfo, IVideoPlayback, IAudioPlayback, IAppDataPlayback, IDeleteRange, IProtectRange, IAuthentifyRange, IMotionQuery, IAppDataQuery
    {
        private readonly DvrService dvr = new DvrService();
        private readonly RelayService relay = new RelayService();
        private readonly SystemInfoService systemInfo = new SystemInfoService();
        private readonly PtzService ptz = new PtzService();
        private readonly PlaybackInfoService playbackInfo = new PlaybackInfoService();
        private readonly VideoPlaybackService videoPlayback = new VideoPlaybackService();
        private readonly AudioPlaybackService audioPlayback = new AudioPlaybackService();
        private readonly AppDataPlaybackService appDataPlayback = new AppDataPlaybackService();
        private readonly DeleteRangeService deleteRange = new DeleteRangeService();
        private readonly ProtectRangeService protectRange = new ProtectRangeService();
        private readonly AuthentifyRangeService authentifyRange = new AuthentifyRangeService();
        private readonly MotionQueryService motionQuery = new MotionQueryService();
        private readonly AppDataQueryService appDataQuery = new AppDataQueryService();

        GetSettingsResponse1 IDVR.GetSettings(GetSettingsRequest1 request) => dvr.GetSettings(request);
        SetSettingsResponse1 IDVR.SetSettings(SetSettingsRequest1 request) => dvr.SetSettings(request);
        DVRInfo IDVR.Initialize(UserCredentials userCredentials) => dvr.Initialize(userCredentials);
        void IDVR.SubscribeLiveStreams(LiveStreamRequest[] requests) => dvr.SubscribeLiveStreams(requests);
        DVREvents IDVR.GetEvents() => dvr.GetEvents();
        DatabaseInfo IDVR.GetDatabaseInfo() => dvr.GetDatabaseInfo();

        void IRelayService.SwitchOn(UserCredentials userCredentials, Guid relayId) => relay.SwitchOn(userCredentials, relayId);
        void IRelayService.SwitchOff(UserCredentials userCredentials, Guid relayId) => relay.SwitchOff(userCredentials, relayId);

        Version ISystemInfo.GetVersion() => systemInfo.GetVersion();
        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TimeZoneInfo ISystemInfo.GetTimeZoneInfo() => systemInfo.GetTimeZoneInfo();
        Win32TimeZoneInfo ISystemInfo.GetWin32TimeZoneInfo() => systemInfo.GetWin32TimeZoneInfo();
        DateTime ISystemInfo.GetCurrentUniversalTime() => systemInfo.GetCurrentUniversalTime();

        PTZDeviceInfo IPTZService.Initialize(UserCredentials userCredentials, Guid videoInputId) => ptz.Initialize(userCredentials, videoInputId);
        void IPTZService.Focus(int FocusSpeed) => ptz.Focus(FocusSpeed);
        void IPTZService.Iris(int IrisSpeed) => ptz.Iris(IrisSpeed);
        void IPTZService.Zoom(int ZoomSpeed) => ptz.Zoom(ZoomSpeed);
        void IPTZService.Move(int PanSpeed, int TiltSpeed) => ptz.Move(PanSpeed, TiltSpeed);
        void IPTZService.MoveToPreposition(string preposition) => ptz.MoveToPreposition(preposition);
        void IPTZService.SendCommand(string command) => ptz.SendCommand(command);

        void IPlaybackInfo.Initialize(UserCredentials userCredentials, Guid videoInputId) => playbackInfo.Initialize(userCredentials, videoInputId);
        TimelineItem[] IPlaybackInfo.GetTimeLineInfo(DateTime from, Granularity granularity, int itemCount) => playbackInfo.GetTimeLineInfo(from, granularity, itemCount);
        bool IPlaybackInfo.GetNextEvent(out DateTime resultTimestamp, EventType eventType, DateTime referenceTimestamp) => playbackInfo.GetNextEvent(out resultTimestamp, eventType, referenceTimestamp);
        bool IPlaybackInfo.GetPreviousEvent(out DateTime resultTimestamp, EventType eventType, DateTime referenceTimestamp) => playbackInfo.GetPreviousEvent(out resultTimestamp, eventType, referenceTimestamp);
        PlaybackInfo IPlaybackInfo.GetPlaybackInfo() => playbackInfo.GetPlaybackInfo();
        int IPlaybackInfo.GetResolutionOfDetectorCells(out int vertical) => playbackInfo.GetResolutionOfDetectorCells(out vertical);

        InitializeResponse IVideoPlayback.Initialize(InitializeRequest request) => videoPlayback.Initialize(request);
        GetSettingsResponse IVideoPlayback.GetSettings(GetSettingsRequest request) => videoPlayback.GetSettings(request);
        SetSettingsResponse IVideoPlayback.SetSettings(SetSettingsRequest request) => videoPlayback.SetSettings(request);
        GetFirstTimeStampResponse IVideoPlayback.GetFirstTimeStamp(GetFirstTimeStampRequest request) => videoPlayback.GetFirstTimeStamp(request);
        GetLastTimeStampResponse IVideoPlayback.GetLastTimeStamp(GetLastTimeStampRequest request) => videoPlayback.GetLastTimeStamp(request);
        ImageItem[] IVideoPlayback.MoveFirst() => videoPlayback.MoveFirst();
        ImageItem[] IVideoPlayback.MoveNext() => videoPlayback.MoveNext();
        ImageItem[] IVideoPlayback.MoveTo(DateTime timeStamp) => videoPlayback.MoveTo(timeStamp);
        ImageItem[] IVideoPlayback.MovePrevious() => videoPlayback.MovePrevious();
        ImageItem[] IVideoPlayback.MoveLast() => videoPlayback.MoveLast();

        InitializeResponse IAudioPlayback.Initialize(InitializeRequest request) => audioPlayback.Initialize(request);
        GetSettingsResponse IAudioPlayback.GetSettings(GetSettingsRequest request) => audioPlayback.GetSettings(request);
        SetSettingsResponse IAudioPlayback.SetSettings(SetSettingsRequest request) => audioPlayback.SetSettings(request);
        GetFirstTimeStampResponse IAudioPlayback.GetFirstTimeStamp(GetFirstTimeStampRequest request) => audioPlayback.GetFirstTimeStamp(request);
        GetLastTimeStampResponse IAudioPlayback.GetLastTimeStamp(GetLastTimeStampRequest request) => audioPlayback.GetLastTimeStamp(request);
        AudioItem[] IAudioPlayback.MoveFirst() => audioPlayback.MoveFirst();
        AudioItem[] IAudioPlayback.MoveNext() => audioPlayback.MoveNext();
        AudioItem[] IAudioPlayback.MoveTo(DateTime timeStamp) => audioPlayback.MoveTo(timeStamp);
        AudioItem[] IAudioPlayback.MovePrevious() => audioPlayback.MovePrevious();
        AudioItem[] IAudioPlayback.MoveLast() => audioPlayback.MoveLast();

        InitializeResponse IAppDataPlayback.Initialize(InitializeRequest request) => appDataPlayback.Initialize(request);
        GetSettingsResponse IAppDataPlayback.GetSettings(GetSettingsRequest request) => appDataPlayback.GetSettings(request);
        SetSettingsResponse IAppDataPlayback.SetSettings(SetSettingsRequest request) => appDataPlayback.SetSettings(request);
        GetFirstTimeStampResponse IAppDataPlayback.GetFirstTimeStamp(GetFirstTimeStampRequest request) => appDataPlayback.GetFirstTimeStamp(request);
        GetLastTimeStampResponse IAppDataPlayback.GetLastTimeStamp(GetLastTimeStampRequest request) => appDataPlayback.GetLastTimeStamp(request);
        AppDataRecord[] IAppDataPlayback.MoveFirst() => appDataPlayback.MoveFirst();
        AppDataRecord[] IAppDataPlayback.MoveNext() => appDataPlayback.MoveNext();
        AppDataRecord[] IAppDataPlayback.MoveTo(DateTime timeStamp) => appDataPlayback.MoveTo(timeStamp);
        AppDataRecord[] IAppDataPlayback.MovePrevious() => appDataPlayback.MovePrevious();
        AppDataRecord[] IAppDataPlayback.MoveLast() => appDataPlayback.MoveLast();

        InitializeResponse1 IDeleteRange.Initialize(InitializeRequest1 request) => deleteRange.Initialize(request);
        CancelResponse IDeleteRange.Cancel(CancelRequest request) => deleteRange.Cancel(request);
        GetStatusResponse IDeleteRange.GetStatus(GetStatusRequest request) => deleteRange.GetStatus(request);
        void IDeleteRange.DeleteRange(DateTime from, DateTime to) => deleteRange.DeleteRange(from, to);

        InitializeResponse1 IProtectRange.Initialize(InitializeRequest1 request) => protectRange.Initialize(request);
        CancelResponse IProtectRange.Cancel(CancelRequest request) => protectRange.Cancel(request);
        GetStatusResponse IProtectRange.GetStatus(GetStatusRequest request) => protectRange.GetStatus(request);
        void IProtectRange.ProtectRange(DateTime from, DateTime to, bool protect) => protectRange.ProtectRange(from, to, protect);

        InitializeResponse1 IAuthentifyRange.Initialize(InitializeRequest1 request) => authentifyRange.Initialize(request);
        CancelResponse IAuthentifyRange.Cancel(CancelRequest request) => authentifyRange.Cancel(request);
        GetStatusResponse IAuthentifyRange.GetStatus(GetStatusRequest request) => authentifyRange.GetStatus(request);
        void IAuthentifyRange.AuthentifyRange(DateTime from, DateTime to) => authentifyRange.AuthentifyRange(from, to);
        bool IAuthentifyRange.GetManipulated(out RecType recType, out DateTime timeStamp) => authentifyRange.GetManipulated(out recType, out timeStamp);

        void IMotionQuery.Initialize(UserCredentials userCredentials, Guid videoInputId) => motionQuery.Initialize(userCredentials, videoInputId);
        void IMotionQuery.Cancel() => motionQuery.Cancel();
        TaskStatus IMotionQuery.GetStatus(out int progress, out int hitcount) => motionQuery.GetStatus(out progress, out hitcount);
        MotionQueryHit[] IMotionQuery.GetHits(int from, int to) => motionQuery.GetHits(from, to);
        void IMotionQuery.Execute(bool[] detectorCells, DateTime from, DateTime to) => motionQuery.Execute(detectorCells, from, to);

        void IAppDataQuery.Initialize(UserCredentials userCredentials, Guid videoInputId) => appDataQuery.Initialize(userCredentials, videoInputId);
        void IAppDataQuery.Cancel() => appDataQuery.Cancel();
        TaskStatus IAppDataQuery.GetStatus(out int progress, out int hitcount) => appDataQuery.GetStatus(out progress, out hitcount);
        AppDataQueryHit[] IAppDataQuery.GetHits(int from, int to) => appDataQuery.GetHits(from, to);
        string[] IAppDataQuery.GetFieldNames() => appDataQuery.GetFieldNames();
        void IAppDataQuery.Execute(AppDataField[] fieldsToSearch, DateTime from, DateTime to) => appDataQuery.Execute(fieldsToSearch, from, to);
    }


    /// <summary>Hosts all services below one net.tcp base address.</summary>
    public class DvrHost : IDisposable
    {
        private readonly List<ServiceHost> hosts = new List<ServiceHost>();

        public DvrHost(string baseUri, DvrState state)
        {
            DvrService.State = state;
            NetTcpBinding binding = new NetTcpBinding();
            binding.Security.Mode = SecurityMode.None;
            binding.MaxReceivedMessageSize = 100000000;
            ServiceHost host = new ServiceHost(typeof(DvrStandIn), new Uri(baseUri));
            host.AddServiceEndpoint(typeof(IDVR), binding, "DVR");
            foreach (Type contract in typeof(DvrStandIn).GetInterfaces().Where(c => c != typeof(IDVR)))
            {
                host.AddServiceEndpoint(contract, binding, contract.Name.Substring(1));
            }
            // Mono's defaults (10 sessions, 16 calls; it accepts no channel beyond the smaller of the two) are too few: the
            // proxy opens a session per client and closes them asynchronously, so under load new sessions were reset.
            // .NET 4's defaults per processor instead.
            host.Description.Behaviors.Add(new ServiceThrottlingBehavior
            {
                MaxConcurrentSessions = 100 * Environment.ProcessorCount,
                MaxConcurrentCalls = 16 * Environment.ProcessorCount,
                MaxConcurrentInstances = 116 * Environment.ProcessorCount
            });
            host.Open();
            hosts.Add(host);
        }

        public void Dispose()
        {
            foreach (ServiceHost host in hosts)
            {
                try { host.Close(); } catch (CommunicationException) { host.Abort(); }
            }
        }
    }

    public static class Program
    {
        /// <summary>
        /// DvrServer [--port 8760] [--user operator] [--password secret] [--frame-interval 500]:
        /// serves until Enter is pressed, or until killed when there is no console input.
        /// </summary>
        public static int Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string> { { "--port", "8760" }, { "--user", "operator" }, { "--password", "secret" }, { "--frame-interval", "500" } };
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i]] = args[i + 1];
            }
            string uri = "net.tcp://127.0.0.1:" + options["--port"] + "/DVRService";
            using (DvrState state = new DvrState(options["--user"], options["--password"], int.Parse(options["--frame-interval"])))
            using (new DvrHost(uri, state))
            {
                Console.WriteLine("DVR stand-in at " + uri);
                Console.Out.Flush();
                if (Console.In.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            return 0;
        }
    }
}
