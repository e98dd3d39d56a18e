using System;

namespace Ixdalin.VideoSDK.AxCameoLib
{
    //
    // This defines the delegate for the VideoStatus event.
    //
    public delegate void _ICameoEvents_VideoStatusEventHandler(Object sender, _ICameoEvents_VideoStatusEvent e);
}
