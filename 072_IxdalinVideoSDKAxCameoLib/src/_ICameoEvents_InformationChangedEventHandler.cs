using System;

namespace Ixdalin.VideoSDK.AxCameoLib
{
    //
    // This defines the delegate for the InformationChanged event
    //
    public delegate void _ICameoEvents_InformationChangedEventHandler(Object sender, _ICameoEvents_InformationChangedEvent e);
}
