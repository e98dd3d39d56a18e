/*
 * Live audio stream over WCF. The base LiveStream's worker thread calls OnGetLiveStream again
 * after each pass that schedules one. This override creates a LiveAudioStreamClient on the first
 * pass, then opens it and initializes it with the credentials and the input id. Each later pass
 * fetches live audio items, wraps them as AudioItem and raises them to the sinks.
 */
using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    using System;
    using System.ServiceModel;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;

    internal class LiveAudioStream : LiveStream<LiveAudioStreamClient>
    {
        internal LiveAudioStream(AudioInput audioInput)
            : base(audioInput.AudioInputInfo, audioInput.DVRProxy.ConnectionMgr)
        {
            // The service endpoint is the connection URI with this path appended.
            this.Uri += "/LiveAudioStream";
        }

        protected override void OnGetLiveStream(WorkerThreadWCF<LiveAudioStreamClient> thread)
        {
            if (thread.Channel == null)
            {
                // The client is created lazily and stored on the worker object, so later passes
                // reuse the same channel.
                thread.Channel = new LiveAudioStreamClient(Binding, new EndpointAddress(Uri));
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
                        // Schedules the next pass right away, so fetching starts as soon as
                        // initialization is done.
                        thread.Execute();
                    }
                    break;
                case CommunicationState.Opened:
                    if (Subscribe)
                    {
                        // KeyItemsOnly is read on every fetch, so a change takes effect on the
                        // next pass. A null result schedules another pass without notifying
                        // anyone.
                        Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] items = thread.Channel.GetLiveItems(KeyItemsOnly);
                        if (items != null)
                        {
                            IAudioItem[] audioItems = new IAudioItem[items.Length];
                            for (int i = 0; i < items.Length; i++)
                            {
                                audioItems[i] = new AudioItem(items[i]);
                            }

                            // notify live stream available
                            if (!thread.IsShuttingdown)
                            {
                                // Items fetched while the worker is shutting down are dropped, but
                                // the next pass is still requested.
                                RaiseLiveStreamEvent(audioItems);
                            }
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
