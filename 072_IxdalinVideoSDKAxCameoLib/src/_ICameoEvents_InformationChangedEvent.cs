/*
 * Carries the CameoInformation from one InformationChanged callback, built by
 * AxCameoEventMulticaster and handed to OnInformationChanged handlers.
 */
using Ixdalin.VideoSDK.CameoLib;

namespace Ixdalin.VideoSDK.AxCameoLib
{
    //
    // This handles the InformationChanged event
    //
    public class _ICameoEvents_InformationChangedEvent
    {
        public Ixdalin.VideoSDK.CameoLib.CameoInformation info;

        public _ICameoEvents_InformationChangedEvent(CameoInformation pInfo)
        {
            info = pInfo;
        }
    }
}
