/*
 * Reports each video input as a track with no time range, raises progress to 100 and marks the
 * session complete, then disposes itself; all of it runs inside Start.
 */
using System;
using System.Collections.Generic;
using Ixdalin.VideoSDK.GCALib;


namespace Ixdalin.DVR.DVRProxy.UtilityLibrary
{
    /// <summary>
    /// Track search implementation.
    /// </summary>
    class TrackSearch : SearchBase
    {
        internal TrackSearch(SearchSession searchSession) : base(searchSession)
        {
        }

        public override void Start()
        {
            List<VideoInput> videos = GetVideoInputs();

            int id = 0;
            SearchSession ss = searchSession;
            // With no owning session there is nothing to report to, so the search only disposes
            // itself.
            if (ss == null)
            {
                Dispose();
                return;
            }
            
            lock (ss.FireEventSyncObject)
            {
                // Firing happens only while this object is still the session's current search, so
                // a search that was replaced or stopped before taking the lock reports nothing.
                if (ReferenceEquals(ss.CurrentSession, this))
                {
                    foreach (VideoInput video in videos)
                    {
                        // DateTime.MinValue is passed as both start and end because a track here
                        // carries no time range.
                        var time = DateTime.MinValue;
                        ss.FireTrackAvailable(searchType, video.TrackId, video.SubDevice.Name, time, time, (IMediaDatabase)ss.MediaDatabase, GetIpAdress());
                        // Integer division: with 3 inputs, progress goes 33, 66, 100.
                        Progress = 100 * ++id / videos.Count;
                        if (Progress == 100) ss.IsComplete = true; //Compatibility for scripts being not able to use ProgressEvents  
                    }
                    // Reached even with zero inputs, where the loop never divides by the count, so
                    // an empty search still ends at 100 and complete.
                    Progress = 100;
                    ss.IsComplete = true; //Compatibility for scripts being not able to use ProgressEvents  
                }
            }
            Dispose();
        }
    }
}
