/*
 * Holds one KeyAction callback's event kind and two parameters, built by
 * AxCameoEventMulticaster.KeyAction and passed to OnKeyAction handlers.
 */
using Ixdalin.VideoSDK.CameoLib;

namespace Ixdalin.VideoSDK.AxCameoLib
{
    //
    // This handles the KeyAction event
    //
    public class _ICameoEvents_KeyActionEvent
    {
        public Ixdalin.VideoSDK.CameoLib.KeyEventEnum evt;
        /// <summary>
        /// These are ulong, unlike the int pair in the mouse event.
        /// </summary>
        public ulong wParam;
        public ulong lParam;

        public _ICameoEvents_KeyActionEvent(KeyEventEnum evt, ulong wParam, ulong lParam)
        {
            this.evt = evt;
            this.wParam = wParam;
            this.lParam = lParam;
        }
    }
}
