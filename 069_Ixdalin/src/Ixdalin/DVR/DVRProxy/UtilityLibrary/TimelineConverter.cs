/*
 * Decides whether one timeline cell, given as TimelineItem flags, counts as a hit for an event
 * type. GetValue tests a flag combination for each event type, and IsRecorded is the shared "any
 * recording reason present" test used by the recorded-media cases.
 */
using Ixdalin.VideoSDK.MediaDatabase;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using System;

namespace Ixdalin.DVR.DVRProxy.UtilityLibrary
{
    /// <summary>
    /// Static converter for timeline items.
    /// </summary>
    public static class TimelineConverter
    {

        /// <summary>
        /// Eight event types always give false, and an enum value not listed throws
        /// ArgumentOutOfRangeException. For example, trkVideo|tlMotion gives true for eteMotion and
        /// for eteVideoRecorded, but false for eteAlarmRecording and etePreAlarmRecording.
        /// </summary>
        public static Boolean GetValue(EventTypeEnum eventType, TimelineItem item)
        {
            switch (eventType)
            {
                case EventTypeEnum.eteNone:
                case EventTypeEnum.eteRelay:
                case EventTypeEnum.eteVideoSignal:
                case EventTypeEnum.eteSystem:
                case EventTypeEnum.eteOffline:
                case EventTypeEnum.eteBookmark:
                case EventTypeEnum.eteRemoteAlarm:
                case EventTypeEnum.eteRemoteAlarmRecording:
                    return false;
                case EventTypeEnum.eteContact:
                    // Needs the video track flag plus pre-alarm, post-alarm or VCA signal; an
                    // alarm flag without trkVideo gives false.
                    return (((item & TimelineItem.tlPostAlarm) > 0 || (item & TimelineItem.tlPreAlarm) > 0 || (item & TimelineItem.tlVcaSignal) > 0) && (item & TimelineItem.trkVideo) > 0);
                case EventTypeEnum.eteVideoLoss:
                case EventTypeEnum.eteVideoLossRecording:
                    // Unlike the other video cases, this one needs no track flag.
                    return ((item & TimelineItem.tlVideoSignalLoss) > 0);
                case EventTypeEnum.eteMotion:
                case EventTypeEnum.eteMotionRecording:
                    return ((item & TimelineItem.trkVideo) > 0 && ((item & TimelineItem.tlMotion) > 0
                                                                   || (item & TimelineItem.tlMotionAlarm) > 0));
                case EventTypeEnum.eteVideoRecorded:
                    return ((item & TimelineItem.trkVideo) > 0 && IsRecorded(item));
                case EventTypeEnum.eteAudioRecorded:
                    return ((item & TimelineItem.trkAudio) > 0 && IsRecorded(item));
                case EventTypeEnum.eteProtected:
                    return ((item & TimelineItem.tlProtected) > 0);
                case EventTypeEnum.eteAlarmRecording:
                    return ((item & TimelineItem.trkVideo) > 0 && ((item & TimelineItem.tlPreAlarm) > 0 || (item & TimelineItem.tlPostAlarm) > 0));
                case EventTypeEnum.etePreAlarmRecording:
                    return (((item & TimelineItem.trkVideo) > 0 && (item & TimelineItem.tlPreAlarm) > 0));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// True if any of six reason flags is set. A track flag alone, such as just trkVideo or
        /// trkAudio, gives false.
        /// </summary>
        public static Boolean IsRecorded(TimelineItem item)
        {
            if ((item & TimelineItem.tlPostAlarm) > 0 || (item & TimelineItem.tlContinuous) > 0 || (item & TimelineItem.tlVcaSignal) > 0
                || (item & TimelineItem.tlMotion) > 0 || (item & TimelineItem.tlPreAlarm) > 0 || (item & TimelineItem.tlMotionAlarm) > 0)
            {
                return true;
            }

            return false;
        }
    }
}
