/*
 * Holds one VideoStatus callback's status and two untyped parameters, built by
 * AxCameoEventMulticaster.VideoStatus for OnVideoStatus handlers.
 */
using Ixdalin.VideoSDK.CameoLib;

namespace Ixdalin.VideoSDK.AxCameoLib
{
    //
    // This handles the VideoStatus event
    //
    public class _ICameoEvents_VideoStatusEvent
    {
        public Ixdalin.VideoSDK.CameoLib.VideoStatusEnum status;
        /// <summary>
        /// Stored as given with no conversion or null check, so handlers cast them themselves.
        /// </summary>
        public object param1;
        public object param2;

        public _ICameoEvents_VideoStatusEvent(VideoStatusEnum status, object param1, object param2)
        {
            this.status = status;
            this.param1 = param1;
            this.param2 = param2;
        }
    }
}
