/*
 * Declares the integer-backed enums that carry DVR service values: device and signal states, audio
 * and video codec kinds, recording modes, event and timeline kinds, and user rights, three of them
 * as bit flags. A COM interop interface then describes a media search session. The caller sets its
 * proxy, database, event sink, time window, text, granularity and filters, then calls Start, and
 * later Stop or polls IsComplete. The enums and the interface share no state here; each enum is a
 * plain value type passed by its int.
 */
namespace Ixdalin.VideoSDKs.DVR.DVRService.DataContracts
{
    /// <summary>
    /// <para>Alarm input status value.</para>
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum AlarmInputStatus : int
    {
        
        /// <summary>
        /// None is the zero value, so an unset or default-initialised AlarmInputStatus reads as
        /// None rather than On or Off.
        /// </summary>
        None = 0,
        
        On = 1,
        
        Off = 2,
    }
    
    /// <summary>
    /// Values travel as their underlying int, so a number with no member, such as 7, still casts to
    /// AudioComprType without error and prints as "7"; Enum.IsDefined is the way to reject it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum AudioComprType : int
    {
        
        Uncompr = 0,
        
        G726_PC = 1,
        
        G726_Grabber = 2,
        
        G711a = 3,
        
        G711u = 4,
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum AudioInputStatus : int
    {
        
        None = 0,
        
        OK = 1,
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum AudioSampleType : int
    {
        
        K8b16m = 0,
        
        K16b16m = 1,
        
        K8b8m = 2,
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum DriveState : int
    {
        
        NotUsed = 0,
        
        Used = 1,
        
        Disabled = 2,
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum DriveType : int
    {
        
        Invalid = 0,
        
        Local = 1,
        
        Remote = 2,
        
        CDRom = 3,
        
        Removable = 4,
        
        UNCPath = 5,
    }
    
    /// <summary>
    /// Motion is the zero value, so a default or unset EventType reads as Motion; there is no
    /// member meaning no event.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum EventType : int
    {
        
        Motion = 0,
        
        VideoLoss = 1,
        
        AudioLoss = 2,
        
        Alarm = 3,
        
        Continuous = 4,
        
        Protected = 5,
    }
    
    /// <summary>
    /// Numeric order does not rank coarseness: Minute is 2, TenMinutes is 3 and Second is 4, so
    /// comparing two values with less-than does not tell which span is larger.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum Granularity : int
    {
        
        Day = 0,
        
        Hour = 1,
        
        Minute = 2,
        
        TenMinutes = 3,
        
        Second = 4,
        
        TenSeconds = 5,
    }
    
    /// <summary>
    /// Because this enum carries DataContract, DataContractSerializer writes only the members
    /// marked EnumMember, each by its own name; the other enums here have no DataContract and are
    /// serialized with all their members by name.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum MotionDetection : int
    {
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        NotSupported = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Detected = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        NotDetected = 2,
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum MotionDetectionType : int
    {
        
        None = 0,
        
        MotionPlus = 1,
        
        IVMD = 2,
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum RecType : int
    {
        
        Video = 0,
        
        Audio = 1,
        
        AppData = 2,
        
        Alarms = 3,
    }
    
    /// <summary>
    /// This enum is not a flags type, so values must not be OR-ed: Motion (4) combined with
    /// Continuous (1) gives 5, which is Alarm. ContinuousAndPreEvent is its own member with value
    /// 3.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum RecordingMode : int
    {
        
        None = 0,
        
        Continuous = 1,
        
        PreEvent = 2,
        
        ContinuousAndPreEvent = 3,
        
        Motion = 4,
        
        Alarm = 5,
        
        Manual = 6,
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum RelayStatus : int
    {
        
        None = 0,
        
        On = 1,
        
        Off = 2,
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum SubDeviceType : int
    {
        
        VideoInput = 0,
        
        VideoOutput = 1,
        
        AudioInput = 2,
        
        AudioOutput = 3,
        
        AlarmInput = 4,
        
        Relay = 5,
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum TaskStatus : int
    {
        
        None = 0,
        
        Pending = 1,
        
        Cancelled = 2,
        
        Completed = 3,
        
        Error = 4,
    }
    
    /// <summary>
    /// Each member is a distinct power of two, so several can be OR-ed into one value; for example
    /// Video with MotionRecording gives 1 + 64 = 65, and a bitwise AND with 64 tests for motion
    /// recording.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.FlagsAttribute()]
    public enum TimelineItem : int
    {
        
        /// <summary>
        /// None is zero, so HasFlag(None) is true for every value; test for no items with equality
        /// instead.
        /// </summary>
        None = 0,
        
        Video = 1,
        
        Audio = 2,
        
        AppData = 4,
        
        Protected = 8,
        
        AlarmRecording = 16,
        
        PreEventAlarmRecording = 32,
        
        MotionRecording = 64,
        
        ContinuousRecording = 128,
        
        AudioLoss = 256,
        
        VideoLoss = 512,
        
        PreEventMotionRecording = 1024,
        
        ManualRecording = 2048,
    }
    
    /// <summary>
    /// There is no zero member, so a value with no rights is 0 and prints as "0"; LiveStreams with
    /// PTZControl gives 1 + 32 = 33.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.FlagsAttribute()]
    public enum UserPermissions : int
    {
        
        LiveStreams = 1,
        
        ImagePlayback = 2,
        
        AppData = 4,
        
        DeleteRecordedData = 8,
        
        ProtectRecordedData = 16,
        
        PTZControl = 32,
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum VideoComprType : int
    {
        
        Raw = 0,
        
        Jpeg = 1,
        
        Mpeg4 = 2,
        
        Mpeg4VCS = 3,
        
        Bmp = 4,
        
        TamperRef_v10 = 5,
        
        H264 = 6,
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum VideoInputSignalPresence : int
    {
        
        None = 0,
        
        Present = 1,
        
        NotPresent = 2,
    }
    
    /// <summary>
    /// OK is the zero value and means no problem bit is set; several problems combine, for example
    /// TooDark with TamperDetected gives 2 + 8 = 10.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.FlagsAttribute()]
    public enum VideoInputSignalQuality : int
    {
        
        /// <summary>
        /// HasFlag(OK) is true for any value, so check OK with equality to zero.
        /// </summary>
        OK = 0,
        
        TooBright = 1,
        
        TooDark = 2,
        
        TooNoisy = 4,
        
        TamperDetected = 8,
    }
}
namespace Interop.DVRProxyInterfaces
{
    
    
    /// <summary>
    /// This interface should be implemented by a class that encapsulates MCM mediadatabase search parameters and conducts media search.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("8D3B0B03-9077-4F04-96DC-46C949C77BD1")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDVRSearchSession
    {
        
        /// <summary>
        /// Get search session's type
        /// </summary>
        int Type
        {
            // For an IUnknown-based ComImport interface, the declaration order of members and
            // their accessors fixes the vtable slot each call uses, so reordering, inserting or
            // removing a member makes calls land on the wrong native method.
            get;
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// DVR proxy that connects to actual database.
        /// </summary>
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IDVRProxy DVRProxy
        {
            // Marshalled as the interface pointer itself, so the native side receives a pointer to
            // that interface rather than a variant.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Get variant that can be loaded into <see cref="T:Ixdalin.VideoSDKs.DVR.DVRProxy.Core.MediaDatabase"/>
        /// </summary>
        object MediaDatabase
        {
            // The object is marshalled as a bare IUnknown pointer, not a VARIANT; per the summary
            // it is meant to be loaded into the MediaDatabase type.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            get;
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            set;
        }
        
        /// <summary>
        /// The sink that should receive search events
        /// </summary>
        IDVRSearchSessionEvents eventSink
        {
            // The sink is handed across as an interface pointer; per the summaries, search events
            // go to this sink, so it is set before Start.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Start Time.
        /// </summary>
        System.DateTime StartTimeFilter
        {
            // Without MarshalAs, DateTime crosses COM as an OLE Automation DATE, a double counting
            // days, so precision finer than that format holds is lost.
            get;
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// End Time.
        /// </summary>
        System.DateTime EndTimeFilter
        {
            get;
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Text search.
        /// </summary>
        string StringFilter
        {
            // The string crosses as a BSTR, allocated and freed by the COM string allocator rather
            // than the managed heap.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The granularity of the merged trackset.
        /// </summary>
        int TimelineGranularity
        {
            // Passed as a plain int; the interface itself does not limit which numbers are
            // accepted.
            get;
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Adds a filter that matches elements with a given track ID.
        /// </summary>
        /// <param name="trackID">Track ID to match.</param>
        void AddIdentifierFilter([System.Runtime.InteropServices.In()] int trackID);
        
        /// <summary>
        /// Adds a filter that matches an event.
        /// </summary>
        /// <param name="eventTypeEnum">Event type to match.</param>
        void AddEventFilter([System.Runtime.InteropServices.In()] int eventTypeEnum);
        
        /// <summary>
        /// Starts search in a database.
        /// </summary>
        /// <param name="timeout">Timeout in miliseconds or 0 to wait indefinitely.</param>
        void Start([System.Runtime.InteropServices.In()] int timeout);
        
        /// <summary>
        /// Stops search process.
        /// </summary>
        void Stop();
        
        /// <summary>
        /// Is search session completed?
        /// </summary>
        bool IsComplete
        {
            // Without MarshalAs the bool return is read as a 4-byte Win32 BOOL, where any nonzero
            // value means true.
            get;
        }
    }
}
