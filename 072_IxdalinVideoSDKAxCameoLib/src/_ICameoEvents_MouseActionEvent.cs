/*
 * Holds one MouseAction callback's event kind and its two int parameters, built by
 * AxCameoEventMulticaster.MouseAction and passed unchanged to OnMouseAction handlers.
 */
using Ixdalin.VideoSDK.CameoLib;



namespace Ixdalin.VideoSDK.AxCameoLib
{
    //
    // This handles the MouseAction event
    //
    public class _ICameoEvents_MouseActionEvent
    {
        public Ixdalin.VideoSDK.CameoLib.MouseEventEnum evt;
        public int wParam;
		public int lParam;

        public _ICameoEvents_MouseActionEvent(MouseEventEnum evt, int wParam, int lParam)
        {
            this.evt = evt;
            this.wParam = wParam;
            this.lParam = lParam;
		}
    }
}
