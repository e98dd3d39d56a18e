/*
 * Live video stream over WCF, built on LiveStream's worker passes like the audio stream. It
 * creates and initializes a LiveVideoStreamClient with the credentials and the input id, then on
 * each later pass fetches live image items and raises them to the sinks after Converter turns the
 * whole array into proxy items.
 */
using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    using System;
    using System.ServiceModel;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;

    /// <summary>
    /// class LiveVideoStream
    /// </summary>
    internal class LiveVideoStream : LiveStream<LiveVideoStreamClient>
    {
        internal LiveVideoStream(VideoInput videoInput)
            : base(videoInput.VideoInputInfo, videoInput.DVRProxy.ConnectionMgr)
        {
            // The service endpoint is the connection URI with this path appended.
            this.Uri += "/LiveVideoStream";
        }

        protected override void OnGetLiveStream(WorkerThreadWCF<LiveVideoStreamClient> thread)
        {
            if (thread.Channel == null)
            {
                thread.Channel = new LiveVideoStreamClient(Binding, new EndpointAddress(Uri));
            }

            // Only the Created and Opened states are handled. Any other state returns without
            // scheduling another pass.
            switch (thread.Channel.State)
            {
                case CommunicationState.Created:
                    if (Subscribe)
                    {
                        thread.Channel.Open();
                        thread.Channel.Initialize(this.UserCredentials, Id);
                        thread.Execute();
                    }
                    break;
                case CommunicationState.Opened:
                    if (Subscribe)
                    {
                        // KeyItemsOnly is read on every fetch, so a change takes effect on the
                        // next pass.
                        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] items = thread.Channel.GetLiveItems(KeyItemsOnly);

                        // notify live stream available
                        if (items != null && !thread.IsShuttingdown)
                        {
                            // Skipped when the result is null or the worker is shutting down, but
                            // the next pass is still requested.
                            RaiseLiveStreamEvent(Converter.Convert(items));
                        }

                        thread.Execute();
                    }
                    break;
                default:
                    return;
            }
        }
    }
}
