/*
 * Search modes for the media database, with values 0 through 10 each used once;
 * ITimeline.SearchType returns one of them.
 */
namespace Ixdalin.VideoSDK.MediaDatabase
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("157E83C8-70E4-4797-847C-5ADCA62A8797", "Ixdalin.VideoSDK.MediaDatabase.SearchTypeEnum")]
    public enum SearchTypeEnum
    {
        steAlarmText = 9,
        steCertificate = 10,
        steContinuousTimeline = 1,
        steDataSize = 7,
        steEvent = 2,
        steProtectedClip = 3,
        steTimeline = 0,
        steTrack = 4,
        steTrackWithRecording = 8,
        steVca = 5,
        steVcaConfig = 6
    }
}
