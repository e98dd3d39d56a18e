namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    /// <summary>
    /// Actions that can be performed when an alarm is processed.
    /// </summary>
    public enum VideoDeviceAlarmAction
    {
        /// <summary>
        /// Shows live video.
        /// </summary>
        ShowLive = 0,

        /// <summary>
        /// Shows playback video.
        /// </summary>
        ShowPlayback,

        /// <summary>
        /// Shows playback video in pause mode.
        /// </summary>
        ShowPlaybackInPause,

        /// <summary>
        /// Shows playback video with looping.
        /// </summary>
        ShowPlaybackWithLoop,

        /// <summary>
        /// Shows playback video in pause mode and with looping.
        /// </summary>
        ShowPlaybackInPauseWithLoop
    }
}
