/*
 * Immutable description of one timeline row: an event type and a track ID, both fixed when
 * constructed. TimelineInfo keys these by 0-based row index.
 */
using Ixdalin.VideoSDK.GCALib;
using Ixdalin.VideoSDK.MediaDatabase;



namespace Ixdalin.DVR.DVRProxy.UtilityLibrary
{
    /// <summary>
    /// ITimelineRowInfo Implementation.
    /// </summary>
    public class TimelineRowInfo : Ixdalin.VideoSDK.MediaDatabase.TimelineRowInfo, ITimelineRowInfo
    {
        private EventTypeEnum eventType;
        private int trackId;

        public TimelineRowInfo(EventTypeEnum eventType, int trackId)
        {
            this.eventType = eventType;
            this.trackId = trackId;
        }

        public EventTypeEnum EventType
        {
            get
            {
                return this.eventType;
            }
        }

        public int TrackID
        {
            get
            {
                return this.trackId;
            }
        }
    }
}
