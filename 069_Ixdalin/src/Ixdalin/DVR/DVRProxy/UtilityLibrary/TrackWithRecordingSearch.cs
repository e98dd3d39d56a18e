using System;
using System.Collections.Generic;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using Ixdalin.VideoSDK.GCALib;
using System.Threading;
using System.Diagnostics;

namespace Ixdalin.DVR.DVRProxy.UtilityLibrary
{
    /// <summary>
    /// Searches the device in one thread
    /// </summary>
    /// <remarks>
    /// Searching in one thread release main thread and not using workerthreads
    /// on system with many clients and that can affect SearchService
    /// </remarks>
    class TrackWithRecordingSearch : SearchBase
    {

        //NOTE: The result of this search is only cameras with recordings

        /// <summary>
        /// Initializes a new instance of the TrackWithRecordingSearch class.
        /// </summary>
        /// <param name="searchSession">The Sessioninfo</param>
        internal TrackWithRecordingSearch(SearchSession searchSession)
            : base(searchSession)
        {
        }

        /// <summary>
        /// Start searching any track
        /// </summary>
        public override void Start()
        {
            // The callback is registered with no timeout, so it runs only when the sync event
            // fires; the constructor already sets that event, and Execute sets it again.
            thread = new WorkerThreadEx("TrackSearchThread", TrackSearchProc, 0);
            thread.Start();
            thread.Execute();
        }

        /// <summary>
        /// Track Search(Device Structure and see if any recording is available Method in Separate Thread)
        /// </summary>
        /// <param name="state">The state object passed by the worker thread.</param>
        private void TrackSearchProc(object state)
        {
            try
            {
                // Copied to a local so a concurrent reset of the field cannot turn into a null
                // between the check and the use.
                SearchSession session = searchSession;
                if (session != null)
                {
                    lock (session.FireEventSyncObject)
                    {
                        // A newer search may have replaced this one on the session; a stale search
                        // then does nothing and only disposes itself.
                        if (session.CurrentSession == this)
                        {

                            //NOTE: Checking Device Recording, If there is Recording its add into TrackAll
                            List<VideoInput> deviceList = GetVideoInputs();
                            int pos = 0;
                            foreach (VideoInput videoInput in deviceList)
                            {
                                // Checked per device so a shutdown stops the loop between devices
                                // instead of after the whole list.
                                if (thread.IsShuttingdown)
                                {
                                    return;
                                }

                                IArchive archive = videoInput.Archive;
                                if (archive != null)
                                {
                                    IArchiveCursor cursor = archive.CreateArchiveCursor(ArchiveDataStreams.ArchiveDataStreams_Video);

                                    if (cursor != null)
                                    {
                                        DateTime min = default(DateTime);
                                        cursor.GetFirstTimeStamp(out min);

                                        DateTime max = default(DateTime);
                                        cursor.GetLastTimeStamp(out max);

                                        // A track is reported only when both ends look real: a
                                        // first stamp still equal to DateTime.MaxValue or a last
                                        // stamp of zero ticks means no recording.
                                        if (min.Ticks != DateTime.MaxValue.Ticks && max.Ticks != 0)
                                        {
                                            session.FireTrackAvailable(searchType, videoInput.TrackId, videoInput.SubDevice.Name, min, max, (IMediaDatabase)session.MediaDatabase, this.GetIpAdress());
                                        }
                                        //Terminate the VidelCursor to ensure that is communication will terminated.
                                        IDisposable idisposablecursor = (IDisposable)cursor;
                                        // The cast throws on a cursor without IDisposable rather
                                        // than yielding null, so this check never skips the call.
                                        if (idisposablecursor != null)
                                        {
                                            idisposablecursor.Dispose();
                                        }
                                    }
                                }



                                //NOTE: Giving the Total Search Percentage
                                int progress = 100 * ++pos / deviceList.Count;
                                if (progress == 100)
                                {
                                    session.IsComplete = true;
                                }
                                Progress = progress;
                            }
                            //NOTE: Then declare Search is finished
                            session.IsComplete = true;
                            Progress = 100;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only traced; the search still disposes below and raises no
                // completion.
                Trace.WriteLine("TrackSearchProc failed: " + ex);
            }
            // Runs on every path, including the shutdown return, so the worker thread is released.
            Dispose();
        }

    }
}
