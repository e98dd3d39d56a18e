/*
 * A per-consumer view of a live stream fed by a shared ILiveStreamMgr. Subscribe and key-item
 * settings are passed on to the manager, and the manager pushes media items into OnLiveStream.
 * OnLiveStream converts them through the manager and hands them to this stream's sinks. When key
 * items are supported, any change of Subscribe or KeyItemsOnly holds back delivery until a batch
 * contains a key item, so the first batch after the change starts with usable data.
 */
namespace Ixdalin.DVR.DVRProxy
{
    using System;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Live;

    internal class LiveStreamEx : ILiveStream, ILiveStreamEx, IDisposable
    {
        // outer live stream manager (as state)
        private ILiveStreamMgr liveStreamMgr;

        // state
        private bool subscribed;
        private bool keyItemsOnly;
        private bool keyItemsOnlySupported;
        private bool waitForKeyFrame;

        // private object of synchroniation
        private readonly object syncRoot = new object();

        // event sinks
        private SyncList<ILiveStreamEventSink> liveStreamEvent = new SyncList<ILiveStreamEventSink>();

        /// <summary>
        /// keyItemsOnlySupported decides whether the key-frame wait is armed and whether
        /// KeyItemsOnly can be changed at all.
        /// </summary>
        internal LiveStreamEx(ILiveStreamMgr liveStreamMgr, bool keyItemsOnlySupported)
        {
            this.liveStreamMgr = liveStreamMgr;
            this.keyItemsOnlySupported =  keyItemsOnlySupported;
        }

        /// <summary>
        /// Every added sink also registers this stream with the manager, so Add and Remove reach
        /// the manager once per sink call.
        /// </summary>
        public void AddEventSink(ILiveStreamEventSink eventSink)
        {
            lock (syncRoot)
            {
                liveStreamEvent.Add(eventSink);
                liveStreamMgr.Add(this);
            }
        }

        public void RemoveEventSink(ILiveStreamEventSink eventSink)
        {
            lock (syncRoot)
            {
                liveStreamEvent.Remove(eventSink);
                liveStreamMgr.Remove(this);
            }
        }

        public bool Subscribe
        {
            get
            {
                return subscribed;
            }
            set
            {
                lock (syncRoot)
                {
                    // A repeated value does nothing. Turning the subscription off also arms the
                    // wait, which has no effect while unsubscribed because OnLiveStream skips all
                    // items then.
                    if (subscribed != value)
                    {
                        if (keyItemsOnlySupported)
                        {
                            waitForKeyFrame = true;
                        }

                        subscribed = value;

                        // The manager's Subscribe is set directly from this stream's value.
                        liveStreamMgr.Subscribe = value;
                    }
                }
            }
        }

        public bool KeyItemsOnly
        {
            get
            {
                return keyItemsOnly;
            }
            set
            {
                lock (syncRoot)
                {
                    // When key items are not supported, the setter is ignored and the property
                    // stays false.
                    if (keyItemsOnlySupported && keyItemsOnly != value)
                    {
                        waitForKeyFrame = true;

                        keyItemsOnly = value;

                        liveStreamMgr.KeyFramesOnly = value;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the manager outside syncRoot. Null batches and batches that arrive while
        /// unsubscribed are dropped.
        /// </summary>
        public void OnLiveStream(MediaItem[] items)
        {
            // subscribed ? process items : skip and wait for reconnect
            if (subscribed && items != null)
            {
                // The wait is checked for each sink, and the first sink that finds a key item
                // clears it. Example: with two sinks, keyItemsOnly false and the wait armed, a
                // batch holding a key item reaches both sinks, because the second sink goes to the
                // unconditional branch. A batch with no key item reaches neither.
                foreach (ILiveStreamEventSink sink in liveStreamEvent)
                {
                    // wait for key frame , or keyItemsOnly is true
                    if (waitForKeyFrame  ||  keyItemsOnly)
                    {
                        // for each item
                        foreach (MediaItem item in items)
                        {
                            // if key item notify sink
                            if (item.IsKeyItem)
                            {
                                this.waitForKeyFrame = false;
                                // The whole batch is converted and delivered, including any
                                // non-key items before the key item. Conversion runs once for each
                                // sink.
                                sink.NewItemsArrived(this, liveStreamMgr.Convert(items));
                                break;
                            }
                        }
                    }
                    else
                    {
                        sink.NewItemsArrived(this, liveStreamMgr.Convert(items));
                    }
                }
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Unsubscribes and clears key-only mode through the setters, which also updates the
        /// manager, then deregisters this stream once.
        /// </summary>
        public void Dispose()
        {
            Subscribe = false;
            KeyItemsOnly = false;
            
            // remove from live stream manager
            liveStreamMgr.Remove(this);
        }

        #endregion
    }
}
