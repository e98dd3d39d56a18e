/*
 * Runs motion searches and reads the detector grid size for one device id. Each call opens its own
 * WCF client on the connection URI with a service path appended, using the binding and credentials
 * of the owning DVRProxy's ConnectionMgr.
 */
using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;

    internal class MotionQuery : IMotionQuery
    {
        private DVRProxy dvrProxy;
        private Guid id;

        internal MotionQuery(DVRProxy dvrProxy, Guid id)
        {
            this.dvrProxy = dvrProxy;
            this.id = id;
        }

        /// <summary>
        /// The client stays open after Execute and is passed to the returned MotionQueryTask.
        /// </summary>
        public IMotionQueryTask Execute(bool[] detectorCells, DateTime from, DateTime to)
        {
            EndpointAddress endpointAddress = new EndpointAddress(dvrProxy.ConnectionMgr.Uri + "/MotionQuery");
            MotionQueryClient motionQueryClient = new MotionQueryClient(
                dvrProxy.ConnectionMgr.Binding, endpointAddress);
            motionQueryClient.Open();
            motionQueryClient.Initialize(dvrProxy.ConnectionMgr.UserCredentials, this.id);
            motionQueryClient.Execute(detectorCells, from, to);
            return new MotionQueryTask(motionQueryClient);
        }

        public void GetResolutionOfDetectorGrid(out int horizontal, out int vertical)
        {
            EndpointAddress endpointAddress = new EndpointAddress(this.dvrProxy.ConnectionMgr.Uri + "/PlaybackInfo");
            PlaybackInfoClient playbackInfoClient = new PlaybackInfoClient(dvrProxy.ConnectionMgr.Binding, endpointAddress);
            try
            {
                playbackInfoClient.Open();
                playbackInfoClient.Initialize(dvrProxy.ConnectionMgr.UserCredentials, this.id);
                // horizontal comes from the return value and vertical from the out parameter. The
                // client is closed right after the read.
                horizontal = playbackInfoClient.GetResolutionOfDetectorCells(out vertical);
                playbackInfoClient.Close();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
                // On any failure the client is aborted and the exception is thrown again to the
                // caller.
                playbackInfoClient.Abort();
                throw e;
            }
        }
    }
}
