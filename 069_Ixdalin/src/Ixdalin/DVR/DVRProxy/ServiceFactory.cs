/*
 * Reports which optional services a sub device offers and creates them; IArchive is the only one
 * handled. IsServiceSupported accepts an interface id only when three things hold: it matches the
 * GuidAttribute on IArchive, the sub device is a video input, and the user holds the ImagePlayback
 * permission. GetService then returns a new Archive, and null otherwise.
 */
using System;
using System.Runtime.InteropServices;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using SubDeviceType = Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceType;

namespace Ixdalin.DVR.DVRProxy
{
    internal class ServiceFactory : Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IServiceFactory
    {
        private DVRProxy dvrProxy;
        private Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo subDeviceInfo;

        internal ServiceFactory(DVRProxy dvrProxy, Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo subDeviceInfo)
        {
            this.dvrProxy = dvrProxy;
            this.subDeviceInfo = subDeviceInfo;
        }

        #region IServiceFactory Members

        public object GetService(Guid iid)
        {
            if (this.IsServiceSupported(iid))
            {
                // Each supported request creates a new Archive; nothing is cached.
                return new Archive(dvrProxy, subDeviceInfo);
            }
            return null;
        }

        public bool IsServiceSupported(Guid iid)
        {
            // The conditions short-circuit, so the cast to VideoInputInfo runs only for video
            // inputs; the last condition tests the ImagePlayback bit of the user's permissions.
            if (iid == this.ToGuid(typeof(IArchive))
                && subDeviceInfo.DeviceType == SubDeviceType.VideoInput
                && (((VideoInputInfo)subDeviceInfo).UserPermissions & UserPermissions.ImagePlayback) > 0)
            {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Reads the attribute on every call. GetCustomAttribute returns null when the type has no
        /// GuidAttribute, so the Value access would then throw NullReferenceException.
        /// </summary>
        private Guid ToGuid(Type type)
        {
            GuidAttribute guidAttribute = (GuidAttribute)Attribute.GetCustomAttribute(type, typeof(GuidAttribute));
            return new Guid(guidAttribute.Value);
        }

        #region IServiceFactory Members

        /// <summary>
        /// Explicit implementation that forwards to the public GetService, so both call paths
        /// behave the same.
        /// </summary>
        object Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IServiceFactory.GetService(Guid iid)
        {
            return this.GetService(iid);
        }

        #endregion
    }
}
