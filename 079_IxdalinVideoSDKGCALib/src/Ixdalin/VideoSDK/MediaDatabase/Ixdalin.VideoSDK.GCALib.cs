/*
 * Declares managed proxies for the COM classes of a media database: a playback controller, a
 * search session, a timeline and a track, plus two enums for recording-stop reasons and search
 * kinds. Each class is marked ComImport with no class interface, so the runtime creates the
 * underlying COM object from the class Guid and sends every extern InternalCall method to it; none
 * of them has a managed body. Classes that name source interfaces raise COM events through the
 * matching _Event interfaces they implement. A track and a playback controller are linked because
 * GetMediaSession takes the controller as its argument.
 */
namespace Ixdalin.VideoSDK.MediaDatabase {
    /// <summary>
    /// Wraps the playback controller coclass; FCanCreate marks it as creatable directly from its
    /// Guid, and the event interface named in ComSourceInterfaces uses the null-separated list
    /// format that ends with a double null.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("Ixdalin.VideoSDK.GCALib._IPlaybackControllerEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("E134C3C0-677B-40E1-B267-10F3524F697F")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class PlaybackControllerClass : Ixdalin.VideoSDK.GCALib.IPlaybackController, PlaybackController, Ixdalin.VideoSDK.GCALib._IPlaybackControllerEvents_Event {
        
        /// <summary>
        /// Each DispId is the dispatch number a late-bound IDispatch caller uses, so changing it
        /// breaks callers that invoke by number; Rate crosses to COM as a plain 32-bit int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Play([System.Runtime.InteropServices.InAttribute()] int Rate);
        
        /// <summary>
        /// The seek time is passed as a COM interface pointer to a Time64 object, not as a numeric
        /// value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Seek([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Time64 pSeekTime);
        
        /// <summary>
        /// Takes the same Time64 interface argument as Seek but is a separate dispatch member (3
        /// rather than 2).
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SeekIFrame([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Time64 pSeekTime);
        
        /// <summary>
        /// Needs both a DataStream interface and a frame count, so a caller must already hold the
        /// stream it wants to step.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Step([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DataStream pDataStream, [System.Runtime.InteropServices.InAttribute()] int Frames);
        
        /// <summary>
        /// Returns a Time64 interface marshalled back from COM.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern Time64 GetCurrentDisplayTime();
    }
}
namespace Ixdalin.VideoSDK.MediaDatabase {
    
    
    /// <summary>
    /// The explicit values are what travel to and from COM as integers, so renumbering or
    /// reordering members changes the meaning of every value received.
    /// </summary>
    public enum RecordingStoppedEnum {
        
        rseClientStoppedRecording = 0,
        
        rseStreamDisconnected = 1,
        
        rseClientDisconnectedDevice = 2,
        
        rseWriterReleased = 3,
        
        rseSizeLimitReached = 4,
        
        rseResumeNotAllowed = 5,
        
        rseEndTimeReached = 6,
        
        rseWritingError = 7,
    }
}
namespace Ixdalin.VideoSDK.MediaDatabase {
    
    
    /// <summary>
    /// Unlike the playback, timeline and track classes, this coclass has no FCanCreate flag, yet it
    /// still raises events through its own source interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("03FD391D-D8B1-4D2F-ADBD-CCBA209F3C61")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("Ixdalin.VideoSDK.GCALib._ISearchSessionEvents\0\0")]
    public class SearchSessionClass : Ixdalin.VideoSDK.GCALib.ISearchSession, SearchSession, Ixdalin.VideoSDK.GCALib._ISearchSessionEvents_Event {
        
        /// <summary>
        /// Adds one event type to the session filter; ClearEventFilter below is the only shown way
        /// to empty it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddEventFilter([System.Runtime.InteropServices.InAttribute()] EventTypeEnum EventType);
        
        /// <summary>
        /// Filters by a track id given as an int; ClearIdentifierFilter resets this filter on its
        /// own, separate from the event filter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddIdentifierFilter([System.Runtime.InteropServices.InAttribute()] int TrackID);
        
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ClearEventFilter();
        
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ClearIdentifierFilter();
        
        /// <summary>
        /// Timeout is optional, so callers that omit it pass 0 to the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Start([System.Runtime.InteropServices.InAttribute()] int Timeout = 0);
        
        /// <summary>
        /// Shares the session object with Start; both are plain calls without return values, so
        /// failures can only surface as COM exceptions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Stop();
    }
}
namespace Ixdalin.VideoSDK.MediaDatabase {
    
    
    /// <summary>
    /// As with RecordingStoppedEnum, these integers cross the COM boundary as they stand, running
    /// from 0 to 10 with no gaps.
    /// </summary>
    public enum SearchTypeEnum {
        
        steTimeline = 0,
        
        steContinuousTimeline = 1,
        
        steEvent = 2,
        
        steProtectedClip = 3,
        
        steTrack = 4,
        
        steVca = 5,
        
        steVcaConfig = 6,
        
        steDataSize = 7,
        
        steTrackWithRecording = 8,
        
        steAlarmText = 9,
        
        steCertificate = 10,
    }
}
namespace Ixdalin.VideoSDK.MediaDatabase {
    
    
    /// <summary>
    /// Implements ITimeline2 and raises events through the timeline source interface named in
    /// ComSourceInterfaces.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("Ixdalin.VideoSDK.GCALib._ITimelineEvents\0\0")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.GuidAttribute("B0F38452-BCE7-4E51-8E60-C8FA78FC20C6")]
    public class TimelineClass : Ixdalin.VideoSDK.GCALib.ITimeline2, Timeline, Ixdalin.VideoSDK.GCALib._ITimelineEvents_Event {
        
        /// <summary>
        /// The buffer location and its size are both passed as 32-bit ints; the COM object writes
        /// into memory the caller owns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetRawData([System.Runtime.InteropServices.InAttribute()] int RawDataPointer, [System.Runtime.InteropServices.InAttribute()] int BufferSize);
        
        /// <summary>
        /// Returns the value of one cell addressed by row and column as a bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool GetCell([System.Runtime.InteropServices.InAttribute()] int Row, [System.Runtime.InteropServices.InAttribute()] int Col);
        
        /// <summary>
        /// Returns the raw data as a SafeArray of unsigned bytes, which the marshaller turns into a
        /// managed byte array, so no caller-owned buffer is needed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_UI1)]
        public virtual extern byte[] GetRawData2();
    }
}
namespace Ixdalin.VideoSDK.MediaDatabase {
    
    
    /// <summary>
    /// Wraps a creatable track coclass that raises no events, since it names no source interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("2E9F41F4-D512-4ADD-9631-E3BAB76AD1D5")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class TrackClass : Ixdalin.VideoSDK.GCALib.ITrack, Track {
        
        /// <summary>
        /// The controller goes in and the MediaSession comes out as COM interface pointers, which
        /// ties a track's session to a particular playback controller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern MediaSession GetMediaSession([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDK.GCALib.IPlaybackController pPlaybackController);
    }
}
