/*
 * Carries the SubDeviceInfo of a changed sub device to event handlers; the value is fixed in the
 * constructor and exposed read-only.
 */
using System;

namespace Ixdalin.DVR.DVRProxy
{
    public class SubDeviceChangedEventArgs : EventArgs
    {
        private Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo subDeviceInfo;

        public SubDeviceChangedEventArgs(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo subDeviceInfo)
        {
            this.subDeviceInfo = subDeviceInfo;
        }

        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo SubDeviceInfo
        {
            get { return subDeviceInfo; }
        }
    }
}
