using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Interop.DVRProxyInterfaces;
using Ixdalin.DVR.DVRProxy;
using Ixdalin.DVR.DVRProxy.UtilityLibrary;
using IMediaDatabase = Ixdalin.VideoSDK.GCALib.IMediaDatabase;
using EventTypeEnum = Ixdalin.VideoSDK.MediaDatabase.EventTypeEnum;
using SearchTypeEnum = Ixdalin.VideoSDK.MediaDatabase.SearchTypeEnum;
using Timeline = Ixdalin.VideoSDK.MediaDatabase.Timeline;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Live;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using Xunit;

namespace Ixdalin.DVR.DVRProxy.Tests
{
    internal class Credentials : IUserCredentials
    {
        public Credentials(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>The DVR stand-in (its own process) on a free port.</summary>
    public sealed class DvrServerProcess : IDisposable
    {
        public readonly string Uri;
        private readonly Process server;
        private readonly List<string> output = new List<string>();

        public DvrServerProcess()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Uri = "net.tcp://127.0.0.1:" + port + "/DVRService";
            server = Start(Path.Combine("stubs", "DvrServer"), "DvrServer.exe", "--port " + port + " --frame-interval 100");
            server.OutputDataReceived += (sender, e) => { if (e.Data != null) { lock (output) { output.Add(e.Data); } } };
            server.BeginOutputReadLine();
            try
            {
                DvrJobsTests.WaitFor(() => Output.Any(line => line.StartsWith("DVR stand-in at")));
            }
            catch
            {
                server.Kill();
                throw;
            }
        }

        public string[] Output
        {
            get { lock (output) { return output.ToArray(); } }
        }

        /// <summary>Starts a program of the repository: tests/X/bin/&lt;config&gt;/net48 -> folder/bin/&lt;config&gt;/net48.</summary>
        public static Process Start(string folder, string program, string arguments)
        {
            DirectoryInfo bin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string exe = Path.Combine(bin.Parent.Parent.Parent.Parent.Parent.FullName, folder, "bin", bin.Parent.Name, "net48", program);
            bool mono = Type.GetType("Mono.Runtime") != null;
            return Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit(5000);
        }
    }

    /// <summary>
    /// The DVR stand-in and a proxy connected to it as a COM host would create it.
    /// </summary>
    public sealed class DvrFixture : IDisposable
    {
        public readonly string Uri;
        public readonly IDVRProxy Proxy;
        private readonly DvrServerProcess server = new DvrServerProcess();

        public DvrFixture()
        {
            Uri = server.Uri;
            try
            {
                Proxy = new DVRProxyFactory().CreateDVRProxy(Uri, new Credentials("operator", "secret"), null);
                Proxy.Connection.Connect();
                DvrJobsTests.WaitFor(() => Proxy.Connection.IsConnected);
            }
            catch
            {
                server.Dispose();
                throw;
            }
        }

        public string[] Output
        {
            get { return server.Output; }
        }

        public T Device<T>() where T : class
        {
            return Proxy.SubDevices.OfType<T>().First();
        }

        public IArchive Archive
        {
            get
            {
                IVideoInput camera = Device<IVideoInput>();
                GuidAttribute id = (GuidAttribute)Attribute.GetCustomAttribute(typeof(IArchive), typeof(GuidAttribute));
                return (IArchive)camera.Factory.GetService(new Guid(id.Value));
            }
        }

        /// <summary>The recorded frames from the first one on, read through a playback cursor.</summary>
        public IImageItem[] Recorded(int count)
        {
            DvrJobsTests.WaitFor(() =>
            {
                IArchiveCursor cursor = Archive.CreateArchiveCursor(ArchiveDataStreams.ArchiveDataStreams_Video);
                DateTime first;
                IItem[] items;
                cursor.GetFirstTimeStamp(out first);
                cursor.MoveTo(first, out items);
                ((IDisposable)cursor).Dispose();
                return items != null && items.Length >= count;
            });
            IArchiveCursor c = Archive.CreateArchiveCursor(ArchiveDataStreams.ArchiveDataStreams_Video);
            DateTime start;
            IItem[] result;
            c.GetFirstTimeStamp(out start);
            c.MoveTo(start, out result);
            ((IDisposable)c).Dispose();
            return result.Cast<IImageItem>().ToArray();
        }

        public void Dispose()
        {
            Proxy.Connection.Disconnect();
            server.Dispose();
        }
    }

    internal class LiveSink : ILiveStreamEventSink
    {
        public readonly List<IItem> Items = new List<IItem>();

        public void NewItemsArrived(ILiveStream sender, IItem[] items)
        {
            lock (Items)
            {
                Items.AddRange(items);
            }
        }
    }

    internal class AlarmSink : IAlarmInputEventSink
    {
        public volatile object LastStatus;

        public AlarmInputStatus? Last
        {
            get { return (AlarmInputStatus?)LastStatus; }
        }

        public void StatusChanged(IAlarmInput sender, AlarmInputStatus status)
        {
            LastStatus = status;
        }
    }

    internal class SearchSink : IDVRSearchSessionEvents
    {
        public Timeline Timeline;
        public readonly List<string> Tracks = new List<string>();

        public void Progress(int progress)
        {
        }

        public void TimelineAvailable(int searchType, Timeline timeline)
        {
            Timeline = timeline;
        }

        public void TrackAvailable(int searchType, int id, string name, DateTime startTime, DateTime endTime, IMediaDatabase mediaDatabase, string sourceUrl)
        {
            lock (Tracks)
            {
                Tracks.Add(id + " " + name + " " + sourceUrl);
            }
        }
    }

    public class DvrJobsTests : IClassFixture<DvrFixture>
    {
        private readonly DvrFixture dvr;

        public DvrJobsTests(DvrFixture dvr)
        {
            this.dvr = dvr;
        }

        internal static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(15);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                Thread.Sleep(100);
            }
        }

        [Fact]
        public void Connect_lists_the_recorders_sub_devices()
        {
            Assert.Equal(ConnectionState.ConnectionState_Connected, dvr.Proxy.Connection.ConnectionState);
            IVideoInput camera = dvr.Device<IVideoInput>();
            Assert.Equal("Camera 1", camera.Name);
            Assert.Equal(VideoInputSignalPresence.VideoInputSignalPresence_Present, camera.SignalPresence);
            Assert.Equal(RecordingMode.RecordingMode_Continuous, camera.RecordingMode);
            Assert.Equal("Microphone 1", camera.AudioInput.Name);
            Assert.NotNull(dvr.Device<IRelay>());
            Assert.Equal(AlarmInputStatus.AlarmInputStatus_Off, dvr.Device<IAlarmInput>().status);
        }

        [Fact]
        public void Wrong_password_does_not_connect()
        {
            IDVRProxy proxy = new DVRProxyFactory().CreateDVRProxy(dvr.Uri, new Credentials("operator", "wrong"), null);
            proxy.Connection.Connect();
            Thread.Sleep(1000);
            Assert.False(proxy.Connection.IsConnected);
            proxy.Connection.Disconnect();
        }

        [Fact]
        public void Live_video_delivers_the_cameras_frames()
        {
            ILiveStream live = dvr.Device<IVideoInput>().LiveStream;
            LiveSink sink = new LiveSink();
            live.AddEventSink(sink);
            live.Subscribe = true;
            WaitFor(() => { lock (sink.Items) { return sink.Items.Count >= 2; } });
            live.Subscribe = false;
            IImageItem image;
            lock (sink.Items)
            {
                image = (IImageItem)sink.Items[0];
            }
            Assert.StartsWith("Camera 1 frame ", System.Text.Encoding.ASCII.GetString(image.ImageData));
            Assert.Equal(VideoComprType.VideoComprType_Jpeg, image.ComprType);
            Assert.Equal(4, image.MotionInfo.DimX);
        }

        [Fact]
        public void Live_audio_delivers_audio_items()
        {
            ILiveStream live = dvr.Device<IAudioInput>().LiveStream;
            LiveSink sink = new LiveSink();
            live.AddEventSink(sink);
            live.Subscribe = true;
            WaitFor(() => { lock (sink.Items) { return sink.Items.Count >= 1; } });
            live.Subscribe = false;
            IAudioItem audio;
            lock (sink.Items)
            {
                audio = (IAudioItem)sink.Items[0];
            }
            Assert.Equal(ItemType.ItemType_Audio, audio.ItemType);
            Assert.Equal(160, audio.AudioData.Length);
        }

        [Fact]
        public void Relay_switch_reaches_the_recorder_and_alarm_input_changes_come_back()
        {
            IRelay relay = dvr.Device<IRelay>();
            IAlarmInput alarmInput = dvr.Device<IAlarmInput>();
            AlarmSink sink = new AlarmSink();
            alarmInput.AddEventSink(sink);
            relay.SwitchOn();
            WaitFor(() => dvr.Output.Contains("Relay Relay 1 On"));
            WaitFor(() => relay.status == RelayStatus.RelayStatus_On);
            WaitFor(() => sink.Last == AlarmInputStatus.AlarmInputStatus_On);
            relay.SwitchOff();
            WaitFor(() => relay.status == RelayStatus.RelayStatus_Off);
            WaitFor(() => sink.Last == AlarmInputStatus.AlarmInputStatus_Off);
            alarmInput.RemoveEventSink(sink);
        }

        [Fact]
        public void Ptz_commands_reach_the_camera()
        {
            IPTZControl ptz = dvr.Device<IVideoInput>().PTZControl;
            Assert.Contains("Gate", ptz.Prepositions);
            ptz.MoveToPreposition("Gate");
            ptz.Move(3, -2);
            WaitFor(() => dvr.Output.Contains("PTZ Move 3 -2"));
            Assert.Contains("PTZ Preposition Gate", dvr.Output);
        }

        [Fact]
        public void Playback_reads_recorded_frames_from_the_archive()
        {
            dvr.Recorded(3);
            IArchiveCursor cursor = dvr.Archive.CreateArchiveCursor(ArchiveDataStreams.ArchiveDataStreams_Video);
            DateTime first;
            Assert.True(cursor.GetFirstTimeStamp(out first));
            IItem[] items;
            cursor.MoveTo(first, out items);
            Assert.NotEmpty(items);
            Assert.Equal(first, items[0].timestamp);
            ((IDisposable)cursor).Dispose();
        }

        [Fact]
        public void Timeline_marks_the_recorded_seconds()
        {
            DateTime first = dvr.Recorded(3)[0].timestamp;
            Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TimelineItem[] slots = dvr.Archive.GetTimeLineInfo(first, Granularity.Granularity_Second, 2);
            Assert.True((slots[0] & Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TimelineItem.TimelineItem_Video) > 0);
            Assert.True((slots[0] & Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TimelineItem.TimelineItem_ContinuousRecording) > 0);
        }

        [Fact]
        public void Timeline_search_session_reports_a_timeline_per_camera_and_event_type()
        {
            DateTime first = dvr.Recorded(3)[0].timestamp;
            SearchSession session = new SearchSession();
            IDVRSearchSession com = session;
            SearchSink sink = new SearchSink();
            com.DVRProxy = dvr.Proxy;
            com.eventSink = sink;
            com.Type = (int)SearchTypeEnum.steTimeline;
            session.AddEventFilter((int)EventTypeEnum.eteVideoRecorded);
            session.AddEventFilter((int)EventTypeEnum.eteProtected);
            session.TimelineGranularity = 1;
            session.StartTimeFilter = first;
            session.EndTimeFilter = first.AddSeconds(2);
            session.Start(0);
            WaitFor(() => sink.Timeline != null);
            TimelineInfo timeline = (TimelineInfo)sink.Timeline;
            Assert.Equal(2, timeline.RowCount);
            Assert.Equal(2, timeline.ColCount);
            Assert.Equal(EventTypeEnum.eteVideoRecorded, timeline.get_TimelineInfo(1).EventType);
            Assert.True(timeline.GetCell(1, 1));
            session.Stop();
        }

        [Fact]
        public void Track_search_reports_the_camera_with_recordings()
        {
            dvr.Recorded(1);
            SearchSession session = new SearchSession();
            IDVRSearchSession com = session;
            SearchSink sink = new SearchSink();
            com.DVRProxy = dvr.Proxy;
            com.eventSink = sink;
            com.Type = (int)SearchTypeEnum.steTrackWithRecording;
            session.Start(0);
            WaitFor(() => { lock (sink.Tracks) { return sink.Tracks.Count == 1; } });
            Assert.Equal("1 Camera 1 127.0.0.1", sink.Tracks[0]);
            session.Stop();
        }

        [Fact]
        public void Protect_delete_and_authentify_ranges_act_on_the_archive()
        {
            IImageItem[] recs = dvr.Recorded(6);
            DateTime t0 = recs[0].timestamp, t1 = recs[1].timestamp, t2 = recs[2].timestamp, t3 = recs[3].timestamp;
            IArchive archive = dvr.Archive;
            ITask protect = archive.ProtectRange(t0, t1, true);
            TaskStatus status;
            int progress;
            protect.GetStatus(out status, out progress);
            Assert.Equal(TaskStatus.TaskStatus_Completed, status);
            DateTime found;
            Assert.True(archive.GetEventReader().GetNextEvent(EventType.EventType_Protected, t0.AddTicks(-1), out found));
            Assert.Equal(t0, found);

            archive.DeleteRange(t0, t2);
            WaitFor(() => dvr.Output.Contains("Deleted 1 recordings"));
            DateTime[] left = dvr.Recorded(3).Select(i => i.timestamp).ToArray();
            Assert.Equal(new[] { t0, t1, t3 }, left.Take(3));

            IAuthentifyTask check = archive.AuthentifyRange(t1, t3);
            RecType recType;
            DateTime at;
            Assert.True(check.GetManipulated(out recType, out at));
            Assert.Equal(t3, at);
        }

        [Fact]
        public void Motion_and_app_data_queries_find_recorded_frames()
        {
            IImageItem[] recs = dvr.Recorded(10);
            DateTime from = recs[0].timestamp;
            DateTime to = DateTime.Now;

            Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IMotionQuery motion = dvr.Archive.CreateMotionQuery();
            int horizontal, vertical;
            motion.GetResolutionOfDetectorGrid(out horizontal, out vertical);
            Assert.Equal(4, horizontal);
            bool[] cells = new bool[horizontal * vertical];
            cells[3] = true;
            IMotionQueryTask motionTask = motion.Execute(cells, from, to);
            TaskStatus status;
            int progress, hits;
            motionTask.GetStatus(out status, out progress, out hits);
            Assert.True(hits > 0);

            Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IAppDataQuery appData = dvr.Archive.CreateAppDataQuery();
            Assert.Equal(new[] { "Frame" }, appData.GetFieldNames());
            int frame = recs[1].FrameNumber;
            IAppDataQueryTask appTask = appData.Execute(new Interop.DVRProxyInterfaces.AppDataField[] { new AppDataField("Frame", frame.ToString()) }, from, to);
            appTask.GetStatus(out status, out progress, out hits);
            Assert.True(hits >= 1);
        }

        [Fact]
        public void System_info_reads_the_recorders_clock_and_time_zone()
        {
            ISystemInfo info = dvr.Proxy.SystemInfo;
            Assert.True(Math.Abs((info.GetCurrentUniversalTime() - DateTime.UtcNow).TotalMinutes) < 1);
            int bias, standardBias, daylightBias;
            string standardName, daylightName;
            _SYSTEMTIME standardDate, daylightDate;
            info.GetWin32TimeZoneInformation(out bias, out standardName, out standardDate, out standardBias, out daylightName, out daylightDate, out daylightBias);
            Assert.Equal(-(int)System.TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes, bias);
        }
    }

    /// <summary>The example, on a stand-in of its own: the COM host's part on the built assembly, late-bound.</summary>
    public class DvrExampleTests
    {
        [Fact]
        public void The_example_connects_lists_the_sub_devices_and_switches_the_relay()
        {
            using (DvrServerProcess server = new DvrServerProcess())
            using (Process example = DvrServerProcess.Start(Path.Combine("examples", "Ixdalin.DVR.DVRProxy"), "Ixdalin.DVR.DVRProxy.Example.exe", server.Uri + " operator secret"))
            {
                string output = example.StandardOutput.ReadToEnd();
                Assert.True(example.WaitForExit(60000));
                Assert.True(example.ExitCode == 0, output);
                Assert.Contains("SubDeviceType_VideoInput \"Camera 1\"", output);
                Assert.Contains("Alarm input \"Alarm input 1\": AlarmInputStatus_On", output);
                Assert.Contains("Relay \"Relay 1\" SwitchOn: RelayStatus_On", output);
                Assert.Contains("Relay \"Relay 1\" SwitchOff: RelayStatus_Off", output);
                Assert.Contains("Relay Relay 1 Off", server.Output);
            }
        }
    }
}
