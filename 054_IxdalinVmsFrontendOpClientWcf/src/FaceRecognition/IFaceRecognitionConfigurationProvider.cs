using System;
using Ixdalin.Cctv.DeviceApi;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.FaceRecognition
{
    /// <summary>
    /// Provide the appropriate functionality to get configuration data.
    /// </summary>
    public interface IFaceRecognitionConfigurationProvider
    {
        /// <summary>
        /// Gets the Camera of a face recognition device by the VideoSource id.
        /// </summary>
        /// <param name="videoSourceId">The VideoSource id of a face recognition device.</param>
        /// <returns>The camera associated with the given video source id.</returns>
        ICamera GetVideoSourceCamera(Guid videoSourceId);
    }
}
