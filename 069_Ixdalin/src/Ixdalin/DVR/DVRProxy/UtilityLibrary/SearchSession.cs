/*
 * Holds the filters and settings for a search that is exposed over COM, and runs one search object
 * at a time. Start picks a SearchBase subclass from the search type and hands it this session;
 * granularity and timeout go only to the timeline kinds. Assigning CurrentSession stops any
 * earlier search before replacing it. The search objects report back through the Fire* methods,
 * which forward to the eventSink COM callback when one is set. syncObject guards the two filter
 * lists and the session swap. Stop ends the running search and then drops the database, proxy and
 * sink references.
 */
using System.Linq;
using Ixdalin.VideoSDK.MediaDatabase;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using Ixdalin.VideoSDK.GCALib;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Interop.DVRProxyInterfaces;
using System.Diagnostics.CodeAnalysis;


namespace Ixdalin.DVR.DVRProxy.UtilityLibrary
{
    /// <summary>
    /// ISearchSession Implementation.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IDVRSearchSession))]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Existing code is not refactored")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Existing code is not refactored")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Existing code is not refactored")]
    [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Existing code is not refactored")]
    public class SearchSession : IDVRSearchSession
    {
        // Filter properties
        private List<EventTypeEnum> eventFilter = new List<EventTypeEnum>();
        private List<int> trackFilter = new List<int>();
        private string stringFilter;
        private DateTime startTimeStamp;
        private DateTime endTimeStamp;
        private SearchTypeEnum searchType;
        private int granularity;
        private bool isComplete;
        private bool firstAndLastOnly;
        private IDVRProxy dvrProxy;
        private IMediaDatabase mediaDatabase;


        /// <summary>
        /// The search now running; TrackSearch compares itself with it and fires nothing once it
        /// has been replaced.
        /// </summary>
        SearchBase currentSession;

        /// <summary>
        /// Guards the event and track filter lists and the swap of currentSession; the scalar
        /// filter fields are read and written without it.
        /// </summary>
        object syncObject = new object();
        /// <summary>
        /// Lock handed out to search objects so they can check that they are still current and fire
        /// their results as one step; TrackSearch holds it for its whole firing loop.
        /// </summary>
        readonly object fireEventSyncObject = new object();


        public object FireEventSyncObject
        {
            get { return fireEventSyncObject; }
        }


        internal SearchBase CurrentSession
        {
            get
            {
                return currentSession;
            }
            // Under the lock, the old search is stopped before the new one is stored, so two
            // searches never stay current at once. Assigning the same instance does nothing, and
            // assigning null only stops the current search. For example, calling Start twice stops
            // the first search when the second is assigned.
            private set
            {
                lock (syncObject)
                {
                    if (currentSession != value)
                    {
                        if (currentSession != null)
                        {
                            currentSession.Stop();
                        }
                        currentSession = value;
                    }
                }

            }
        }


        #region Filter functionality

        public List<EventTypeEnum> EventFilter
        {
            // Returns a copy taken under the lock, so callers can iterate it while filters are
            // added or cleared; edits to the copy don't reach the filter.
            get
            {
                List<EventTypeEnum> result;
                lock (syncObject)
                {
                    result = new List<EventTypeEnum>(eventFilter);
                }

                return result;
            }
        }


        public List<int> TrackFilter
        {
            get
            {
                List<int> result;
                lock (syncObject)
                {
                    result = new List<int>(trackFilter);
                }
                return result;
            }
        }


        /// <summary>
        /// The int is cast to EventTypeEnum without a range check, and a type already present is
        /// not added again, so each type is listed at most once.
        /// </summary>
        public void AddEventFilter(int eventType)
        {
            lock (syncObject)
            {
                if (!eventFilter.Contains((EventTypeEnum)eventType))
                    eventFilter.Add((EventTypeEnum)eventType);
            }
        }


        /// <summary>
        /// A track ID already present is skipped, so repeated calls keep one entry per ID.
        /// </summary>
        public void AddIdentifierFilter(int trackID)
        {
            lock (syncObject)
            {
                if (!trackFilter.Contains(trackID))
                    trackFilter.Add(trackID);
            }
        }


        public void ClearEventFilter()
        {
            lock (syncObject)
            {
                eventFilter.Clear();
            }
        }


        public void ClearIdentifierFilter()
        {
            lock (syncObject)
            {
                trackFilter.Clear();
            }
        }


        public DateTime EndTimeFilter
        {
            get
            {
                return endTimeStamp;
            }
            set
            {
                endTimeStamp = value;
            }
        }


        public bool FirstAndLastOnly
        {
            get
            {
                return firstAndLastOnly;
            }
            set
            {
                firstAndLastOnly = value;
            }
        }


        public bool IsComplete
        {
            get
            {
                return isComplete;
            }
            set
            {
                isComplete = value;
            }
        }

        #endregion


        #region Search session functionality


        /// <summary>
        /// Throws NotImplementedException for any type outside the four handled ones, before the
        /// current search is touched. TrackSearch and TrackWithRecordingSearch ignore timeout and
        /// granularity.
        /// </summary>
        public void Start(int timeout)
        {

            switch (searchType)
            {
                case SearchTypeEnum.steTimeline:
                    CurrentSession = new TimelineSearch(this, granularity, timeout);
                    break;
                case SearchTypeEnum.steContinuousTimeline:
                    CurrentSession = new ContinuousTimelineSearch(this, granularity, timeout);
                    break;
                case SearchTypeEnum.steTrack:
                    CurrentSession = new TrackSearch(this);
                    break;
                case SearchTypeEnum.steTrackWithRecording:
                    CurrentSession = new TrackWithRecordingSearch(this);
                    break;
                default:
                    throw new NotImplementedException();
            }

            // CurrentSession is read into a local because a concurrent Stop may set it to null
            // after the assignment; the null check then skips the start.
            SearchBase session = CurrentSession;
            if (session != null) session.Start();
        }

        public DateTime StartTimeFilter
        {
            get
            {
                return startTimeStamp;
            }
            set
            {
                startTimeStamp = value;
            }
        }


        public void Stop()
        {
            // The running search is stopped first, while its database, proxy and sink references
            // are still set. Once m_eventSink is cleared, every Fire* call does nothing.
            CurrentSession = null;
            MediaDatabase = null;
            this.DVRProxy = null;

            m_eventSink = null;
        }


        public string StringFilter
        {
            get
            {
                return stringFilter;
            }
            set
            {
                stringFilter = value;
            }
        }


        public int TimelineGranularity
        {
            get
            {
                return granularity;
            }
            set
            {
                granularity = value;
            }
        }


        /// <summary>
        /// No validation on set: an unknown value is stored as is and only surfaces when Start
        /// throws NotImplementedException.
        /// </summary>
        public int Type
        {
            get
            {
                return (int)searchType;
            }
            set
            {
                searchType = (SearchTypeEnum)value;
            }
        }


        public Ixdalin.VideoSDK.VcaConfigData VcaConfigDataFilter
        {
            get
            {
                return null;
            }
            set
            {
            }
        }


        public IDVRProxy DVRProxy
        {
            get
            {
                return dvrProxy;
            }
            set
            {
                dvrProxy = value;
            }
        }

        /// <summary>
        /// Explicit COM interface member that forwards to the public MediaDatabase property, so
        /// both routes share the same cast.
        /// </summary>
        object IDVRSearchSession.MediaDatabase
        {
            get
            {
                return MediaDatabase;
            }
            set
            {
                MediaDatabase = value;
            }
        }


        public object MediaDatabase
        {
            get
            {
                return mediaDatabase;
            }
            // The cast throws InvalidCastException for a non-null object that isn't an
            // IMediaDatabase; null passes through, which is how Stop clears it.
            set
            {
                mediaDatabase = (IMediaDatabase)value;
            }
        }

        #endregion

        #region COM/Event functionality

        /// <summary>
        /// The COM callback that FireProgressEvent, FireTimelineAvailable and FireTrackAvailable
        /// forward to; it is null until set and after Stop.
        /// </summary>
        public IDVRSearchSessionEvents eventSink
        {
            get
            {
                return m_eventSink;
            }
            set
            {
                m_eventSink = value;
            }
        }

        IDVRSearchSessionEvents m_eventSink = null;

        private event _ISearchSessionEvents_ProgressEventHandler progressEvent;

        public event _ISearchSessionEvents_ProgressEventHandler Progress
        {
            add { progressEvent += value; }
            remove { progressEvent -= value; }
        }

        /// <summary>
        /// Fires Progress event.
        /// </summary>
        /// <param name="progress">The progress in percent.</param> 
        public void FireProgressEvent(int progress)
        {
            // Copied to a local so that a concurrent Stop clearing m_eventSink between the check
            // and the call cannot cause a null dereference.
            IDVRSearchSessionEvents sink = m_eventSink;
            if (sink != null)
            {
                sink.Progress(progress);
            }
        }

        private event _ISearchSessionEvents_ResultAvailableEventHandler resultAvailable;

        public event _ISearchSessionEvents_ResultAvailableEventHandler ResultAvailable
        {
            add { resultAvailable += value; }
            remove { resultAvailable -= value; }
        }

        private event _ISearchSessionEvents_TimelineAvailableEventHandler timelineAvailable;

        public event _ISearchSessionEvents_TimelineAvailableEventHandler TimelineAvailable
        {
            add { timelineAvailable += value; }
            remove { timelineAvailable -= value; }
        }

        public void FireTimelineAvailable(SearchTypeEnum searchType, Timeline timeline)
        {
            IDVRSearchSessionEvents sink = m_eventSink;
            if (sink != null)
            {
                // The enum goes across as an int, matching the int Type property.
                sink.TimelineAvailable((int) searchType, timeline);
            }
        }


        private event _ISearchSessionEvents_TrackAvailableEventHandler trackAvailable;

        public event _ISearchSessionEvents_TrackAvailableEventHandler TrackAvailable
        {
            add { trackAvailable += value; }
            remove { trackAvailable -= value; }
        }

        /// <summary>
        /// Fires the TrackAvailable event.
        /// </summary>
        /// <param name="searchType">The type of search the track belongs to.</param> 
        /// <param name="id">The track`s ID.</param> 
        /// <param name="name">The track`s name.</param> 
        /// <param name="startTime">The track`s start time.</param> 
        /// <param name="endTime">The track`s end time.</param> 
        /// <param name="mediaDatabase">The track`s media database session.</param> 
        /// <param name="sourceUrl">The corresponding source url (encoder).</param> 
        public void FireTrackAvailable(SearchTypeEnum searchType, int id, string name, DateTime startTime, DateTime endTime, IMediaDatabase mediaDatabase, string sourceUrl)
        {
            // Same local-copy pattern as FireProgressEvent; all seven values pass to the sink
            // unchanged, with the search type cast to int.
            IDVRSearchSessionEvents sink = m_eventSink;
            if (sink != null)
            {
                sink.TrackAvailable((int)searchType, id, name, startTime, endTime, mediaDatabase, sourceUrl);
            }
        }  

        private event _ISearchSessionEvents_VcaConfigResultAvailableEventHandler vcaConfigResultAvailable;

        public event _ISearchSessionEvents_VcaConfigResultAvailableEventHandler VcaConfigResultAvailable
        {
            add { vcaConfigResultAvailable += value; }
            remove { vcaConfigResultAvailable -= value; }
        }

        private event _ISearchSessionEvents_DataSizeResultAvailableEventHandler dataSizeResultAvailable;

        public event _ISearchSessionEvents_DataSizeResultAvailableEventHandler DataSizeResultAvailable
        {
            add { dataSizeResultAvailable += value; }
            remove { dataSizeResultAvailable -= value; }
        }

        #endregion        
    }
}
