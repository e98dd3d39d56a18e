using System;

namespace Ixdalin.VideoSDK.AxCameoLib
{
    //
    // this defines the handler for the MouseAction event
    //
    public delegate void _ICameoEvents_MouseActionEventHandler(Object sender, _ICameoEvents_MouseActionEvent e);
}
