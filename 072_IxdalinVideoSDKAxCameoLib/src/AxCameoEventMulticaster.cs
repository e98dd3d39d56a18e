using System.Runtime.InteropServices;
using Ixdalin.VideoSDK.CameoLib;

namespace Ixdalin.VideoSDK.AxCameoLib
{
    /// <summary>
    /// ClassInterfaceType.None exposes only the _ICameoEvents members to COM, so the control calls
    /// these methods only through that sink interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxCameoEventMulticaster : Ixdalin.VideoSDK.CameoLib._ICameoEvents
    {
        /// <summary>
        /// Every event is raised on this AxCameo, and parent is also passed as the sender.
        /// </summary>
        private AxCameo parent;

		/// <summary>
		/// The parent is not checked for null, so a null parent only fails later, when the first
		/// callback arrives.
		/// </summary>
		public AxCameoEventMulticaster(AxCameo parent)
		{
            this.parent = parent;
		}

        //
        // This is a callback.  The implementation raises an OnMouseAction event to the parent
        //
        public virtual void MouseAction(MouseEventEnum evt, int wParam, int lParam)
        {
            _ICameoEvents_MouseActionEvent e;
	        // Pass an instance of _ICameoEvents_MouseActionEvent to handlers of OnMouseAction event
	        e = new _ICameoEvents_MouseActionEvent(evt, wParam, lParam);
	        // Handlers run synchronously inside the COM callback, so an exception thrown here
	        // propagates back into the control's call.
	        parent.RaiseOnMouseAction(parent, e);
        }

        //
        // This is a callback.  The implementation raises an OnVideoStatus event to the parent
        //
        public virtual void VideoStatus(VideoStatusEnum status,object param1,object param2 )
        {
	        _ICameoEvents_VideoStatusEvent	e;
	        // Pass an instance of _ICameoEvents_VideoStatusEvent to handlers of OnVideoStatus event
	        e = new _ICameoEvents_VideoStatusEvent(status,param1,param2);
	        parent.RaiseOnVideoStatus(parent,e);
        }

        //
        // This is a callback.  The implementation raises an OnInformationChanged event to the parent
        //
        public virtual void InformationChanged(CameoInformation  pInfo)
        {
	        _ICameoEvents_InformationChangedEvent e;
	        // Pass an instance of _ICameoEvents_InformationChangedEvent to handlers of OnInformationChanged event
	        e = new _ICameoEvents_InformationChangedEvent(pInfo);
	        parent.RaiseOnInformationChanged(parent,e);
        }

        //
        // This is a callback.  The implementation raises an OnKeyAction event to the parent 
        //
        public virtual void KeyAction (KeyEventEnum evt, ulong wParam, ulong lParam)
        {
	        _ICameoEvents_KeyActionEvent	e;
	        // Pass an instance of _ICameoEvents_KeyActionEvent to handlers of OnKeyAction event
	        e = new _ICameoEvents_KeyActionEvent(evt, wParam, lParam);
	        parent.RaiseOnKeyAction(parent, e);
        }
    }
}
