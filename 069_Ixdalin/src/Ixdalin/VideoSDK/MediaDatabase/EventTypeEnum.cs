/*
 * Event kinds a timeline row reports; the numbers are part of the COM type, so each member must
 * keep its value even though the list is not in numeric order.
 */
namespace Ixdalin.VideoSDK.MediaDatabase
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("157E83C8-70E4-4797-847C-5ADCA62A8797", "Ixdalin.VideoSDK.MediaDatabase.EventTypeEnum")]
    public enum EventTypeEnum
    {
        eteAlarmRecording = 14,
        eteAudioRecorded = 7,
        eteBookmark = 11,
        eteContact = 1,
        eteContactTrigger = 20,
        eteMotion = 4,
        eteMotionRecording = 15,
        /// <summary>
        /// 0x15 is 21, one above eteContactTrigger at 20; hex and decimal literals mix in this
        /// list.
        /// </summary>
        eteMotionTrigger = 0x15,
        eteNone = 0,
        eteOffline = 10,
        eteProtected = 9,
        eteRelay = 2,
        eteRemoteAlarm = 12,
        eteRemoteAlarmRecording = 0x11,
        eteRestricted = 0x18,
        eteSystem = 5,
        eteText = 0x17,
        eteTextTrigger = 0x16,
        etePreAlarmRecording = 13,
        eteVideoLoss = 8,
        eteVideoLossRecording = 0x10,
        eteVideoRecorded = 6,
        eteVideoSignal = 3
    }
}
