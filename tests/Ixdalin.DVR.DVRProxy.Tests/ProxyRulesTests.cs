using System;
using System.Collections.Generic;
using System.Threading;
using Ixdalin.DVR.DVRProxy;
using Ixdalin.DVR.DVRProxy.UtilityLibrary;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using Xunit;
using EventTypeEnum = Ixdalin.VideoSDK.MediaDatabase.EventTypeEnum;
using Service = Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
using TimelineItem = Ixdalin.DVR.DVRProxy.UtilityLibrary.TimelineItem;

namespace Ixdalin.DVR.DVRProxy.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void Service_and_client_enums_map_by_meaning_and_unknown_values_throw()
        {
            Assert.Equal(TaskStatus.TaskStatus_Completed, Converter.Convert(Service.TaskStatus.Completed));
            Assert.Equal(Service.EventType.Protected, Converter.Convert(EventType.EventType_Protected));
            Assert.Equal(Service.Granularity.TenSeconds, Converter.Convert(Granularity.Granularity_TenSeconds));
            Assert.Throws<ArgumentOutOfRangeException>(() => Converter.Convert((Service.TaskStatus)99));
            Assert.Throws<ArgumentOutOfRangeException>(() => Converter.Convert((Granularity)99));
        }

        [Fact]
        public void Item_arrays_convert_to_wrappers_and_empty_gives_null()
        {
            Service.ImageItem image = new Service.ImageItem { FrameNumber = 7, IsKeyItem = true, ComprType = Service.VideoComprType.H264, Data = new byte[3], TimeStamp = new DateTime(2026, 1, 2) };
            Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IImageItem[] items = Converter.Convert(new[] { image });
            Assert.Equal(7, items[0].FrameNumber);
            Assert.Equal(Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType.VideoComprType_H264, items[0].ComprType);
            Assert.Null(items[0].MotionInfo);
            Assert.Null(Converter.Convert(new Service.ImageItem[0]));

            Interop.DVRProxyInterfaces.AppDataField[] fields = Converter.Convert(new[] { new Service.AppDataField { Name = "Card", Value = "42" } });
            Assert.Equal("Card: 42", fields[0].ToString());
        }
    }

    public class TimelineRulesTests
    {
        [Fact]
        public void Event_types_count_only_with_their_flags()
        {
            Assert.True(TimelineConverter.GetValue(EventTypeEnum.eteContact, TimelineItem.trkVideo | TimelineItem.tlPostAlarm));
            Assert.False(TimelineConverter.GetValue(EventTypeEnum.eteContact, TimelineItem.trkAudio | TimelineItem.tlPostAlarm));
            Assert.True(TimelineConverter.GetValue(EventTypeEnum.eteAudioRecorded, TimelineItem.trkAudio | TimelineItem.tlContinuous));
            Assert.False(TimelineConverter.GetValue(EventTypeEnum.eteVideoRecorded, TimelineItem.trkVideo | TimelineItem.tlProtected));
            Assert.False(TimelineConverter.GetValue(EventTypeEnum.eteRelay, TimelineItem.trkVideo | TimelineItem.tlContinuous));
            Assert.Throws<ArgumentOutOfRangeException>(() => TimelineConverter.GetValue((EventTypeEnum)999, TimelineItem.trkVideo));
        }

        [Fact]
        public void Archive_slots_convert_to_timeline_flags_by_value()
        {
            Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TimelineItem slot = Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TimelineItem.TimelineItem_Video
                | Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TimelineItem.TimelineItem_PreEventAlarmRecording;
            Assert.Equal(TimelineItem.trkVideo | TimelineItem.tlPreAlarm, (TimelineItem)(int)slot);
        }

        [Theory]
        [InlineData(1, Granularity.Granularity_Second, 1)]
        [InlineData(7, Granularity.Granularity_Second, 1)]
        [InlineData(30, Granularity.Granularity_TenSeconds, 10)]
        [InlineData(120, Granularity.Granularity_Minute, 60)]
        [InlineData(1800, Granularity.Granularity_TenMinutes, 600)]
        [InlineData(172800, Granularity.Granularity_Day, 86400)]
        public void A_cell_is_made_of_whole_archive_slots(int seconds, Granularity expected, int stepSeconds)
        {
            KeyValuePair<Granularity, int> step = TimelineSearch.GetArchiveStep(seconds);
            Assert.Equal(expected, step.Key);
            Assert.Equal(stepSeconds, step.Value);
        }

        [Fact]
        public void Timeline_cells_are_bits_per_row_and_column()
        {
            Dictionary<int, Ixdalin.DVR.DVRProxy.UtilityLibrary.TimelineRowInfo> rows = new Dictionary<int, Ixdalin.DVR.DVRProxy.UtilityLibrary.TimelineRowInfo>();
            for (int i = 0; i < 10; i++)
            {
                rows.Add(i, new Ixdalin.DVR.DVRProxy.UtilityLibrary.TimelineRowInfo(EventTypeEnum.eteMotion, i + 1));
            }
            TimelineInfo timeline = new TimelineInfo(3, rows, DateTime.Today, DateTime.Today.AddSeconds(3), Ixdalin.VideoSDK.MediaDatabase.SearchTypeEnum.steTimeline, 1);
            timeline.SetCell(10, 3, true);
            Assert.True(timeline.GetCell(10, 3));
            Assert.False(timeline.GetCell(9, 3));
            Assert.Equal(0x02, timeline.GetRawData()[5]);
            Assert.Throws<ArgumentOutOfRangeException>(() => timeline.GetCell(11, 1));
        }
    }

    public class BackgroundTaskTests
    {
        [Fact]
        public void An_expired_task_is_dropped_and_an_equal_task_is_queued_once()
        {
            int runs = 0;
            WaitCallback callback = state => Interlocked.Add(ref runs, (int)state);
            BackgroundTask expired = new BackgroundTask(callback, 100, false, TimeSpan.FromTicks(1));
            Thread.Sleep(5);
            expired.Execute();
            Assert.Equal(0, runs);

            using (BackgroundThread thread = new BackgroundThread())
            using (ManualResetEvent gate = new ManualResetEvent(false))
            {
                thread.Add(state => gate.WaitOne(), null, true);
                thread.Insert(callback, 1, false);
                thread.Insert(callback, 10, false);
                gate.Set();
                DvrJobsTests.WaitFor(() => runs > 0);
                Thread.Sleep(100);
            }
            Assert.Equal(1, runs);
        }
    }
}
