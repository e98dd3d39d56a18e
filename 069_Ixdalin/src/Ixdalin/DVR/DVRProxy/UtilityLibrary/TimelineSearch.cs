using System;
using System.Collections.Generic;
using System.Diagnostics;
using Ixdalin.VideoSDK.MediaDatabase;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using PlaybackTimelineItem = Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TimelineItem;

namespace Ixdalin.DVR.DVRProxy.UtilityLibrary
{
    /// <summary>
    /// Flags of one timeline slot as TimelineConverter reads them: the track kind (trk) and the
    /// recording or event reasons (tl). The bits are those of the archive's TimelineItem, so a slot
    /// read from IArchive.GetTimeLineInfo converts by value; tlVcaSignal has no archive flag.
    /// </summary>
    [Flags]
    public enum TimelineItem
    {
        None = 0,
        trkVideo = 0x1,
        trkAudio = 0x2,
        tlProtected = 0x8,
        tlPostAlarm = 0x10,
        tlPreAlarm = 0x20,
        tlMotion = 0x40,
        tlContinuous = 0x80,
        tlVideoSignalLoss = 0x200,
        tlMotionAlarm = 0x400,
        tlVcaSignal = 0x1000,
    }

    /// <summary>
    /// Timeline search: one row per camera and event type of the filter, one column per
    /// granularity step (seconds) from the start to the end filter; a cell is set when a slot of
    /// the camera's archive timeline in that step counts for the row's event type. The timeline is
    /// reported once through the session.
    /// </summary>
    class TimelineSearch : SearchBase
    {
        /// <summary>Archive granularities, largest first, with their length in seconds.</summary>
        private static readonly KeyValuePair<Granularity, int>[] ArchiveSteps =
        {
            new KeyValuePair<Granularity, int>(Granularity.Granularity_Day, 86400),
            new KeyValuePair<Granularity, int>(Granularity.Granularity_Hour, 3600),
            new KeyValuePair<Granularity, int>(Granularity.Granularity_TenMinutes, 600),
            new KeyValuePair<Granularity, int>(Granularity.Granularity_Minute, 60),
            new KeyValuePair<Granularity, int>(Granularity.Granularity_TenSeconds, 10),
            new KeyValuePair<Granularity, int>(Granularity.Granularity_Second, 1),
        };

        protected readonly int granularity;
        protected readonly int timeout;

        internal TimelineSearch(SearchSession searchSession, int granularity, int timeout)
            : base(searchSession)
        {
            this.granularity = Math.Max(1, granularity);
            this.timeout = timeout;
        }

        public override void Start()
        {
            thread = new WorkerThreadEx("TimelineSearchThread", TimelineSearchProc, RepeatTimeout);
            thread.Start();
        }

        /// <summary>0: one pass; a continuous search repeats after this many milliseconds.</summary>
        protected virtual int RepeatTimeout
        {
            get { return 0; }
        }

        protected virtual bool IsContinuous
        {
            get { return false; }
        }

        /// <summary>
        /// The largest archive granularity that divides the requested step, so each column is made
        /// of whole archive slots.
        /// </summary>
        internal static KeyValuePair<Granularity, int> GetArchiveStep(int seconds)
        {
            foreach (KeyValuePair<Granularity, int> step in ArchiveSteps)
            {
                if (step.Value <= seconds && seconds % step.Value == 0)
                {
                    return step;
                }
            }
            return ArchiveSteps[ArchiveSteps.Length - 1];
        }

        /// <summary>
        /// Builds the timeline of the given cameras; rows are numbered from 1 in camera order, event
        /// types in filter order.
        /// </summary>
        internal TimelineInfo BuildTimeline(IList<VideoInput> videoInputs, DateTime start, DateTime end)
        {
            int colCount = Math.Max(1, (int)Math.Ceiling((end - start).TotalSeconds / granularity));
            KeyValuePair<Granularity, int> archiveStep = GetArchiveStep(granularity);
            int slotsPerCol = granularity / archiveStep.Value;

            Dictionary<int, TimelineRowInfo> rows = new Dictionary<int, TimelineRowInfo>();
            foreach (VideoInput videoInput in videoInputs)
            {
                foreach (EventTypeEnum eventType in eventFilter)
                {
                    rows.Add(rows.Count, new TimelineRowInfo(eventType, videoInput.TrackId));
                }
            }
            TimelineInfo timeline = new TimelineInfo(colCount, rows, start, start.AddSeconds((double)colCount * granularity), searchType, granularity);

            int row = 1;
            foreach (VideoInput videoInput in videoInputs)
            {
                IArchive archive = videoInput.Archive;
                PlaybackTimelineItem[] slots = archive != null
                    ? archive.GetTimeLineInfo(start, archiveStep.Key, colCount * slotsPerCol)
                    : null;
                foreach (EventTypeEnum eventType in eventFilter)
                {
                    for (int col = 1; slots != null && col <= colCount; col++)
                    {
                        bool value = false;
                        for (int i = (col - 1) * slotsPerCol; i < col * slotsPerCol && i < slots.Length && !value; i++)
                        {
                            value = TimelineConverter.GetValue(eventType, (TimelineItem)(int)slots[i]);
                        }
                        timeline.SetCell(row, col, value);
                    }
                    row++;
                }
            }
            return timeline;
        }

        private void TimelineSearchProc(object state)
        {
            bool finished = true;
            try
            {
                SearchSession session = searchSession;
                if (session != null)
                {
                    lock (session.FireEventSyncObject)
                    {
                        if (session.CurrentSession == this && !thread.IsShuttingdown)
                        {
                            DateTime end = IsContinuous ? DateTime.Now : endTimestamp;
                            TimelineInfo timeline = BuildTimeline(GetVideoInputs(), startTimestamp, end);
                            session.FireTimelineAvailable(searchType, timeline);
                            if (IsContinuous)
                            {
                                finished = false;
                            }
                            else
                            {
                                session.IsComplete = true;
                                Progress = 100;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("TimelineSearchProc failed: " + ex);
            }
            if (finished)
            {
                Dispose();
            }
        }
    }

    /// <summary>
    /// Timeline search that keeps running: the timeline up to now is reported again every
    /// timeout milliseconds until the search is stopped.
    /// </summary>
    class ContinuousTimelineSearch : TimelineSearch
    {
        internal ContinuousTimelineSearch(SearchSession searchSession, int granularity, int timeout)
            : base(searchSession, granularity, timeout)
        {
        }

        protected override int RepeatTimeout
        {
            get { return Math.Max(1, timeout); }
        }

        protected override bool IsContinuous
        {
            get { return true; }
        }
    }
}
