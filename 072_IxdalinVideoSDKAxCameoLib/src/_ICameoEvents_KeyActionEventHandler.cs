using System;

namespace Ixdalin.VideoSDK.AxCameoLib
{
    //
    // This defines the delegate for the KeyAction event.
    //
    public delegate void _ICameoEvents_KeyActionEventHandler(Object sender, _ICameoEvents_KeyActionEvent e);
}
