/*
 * Declares the COM contracts for recorded DVR data. IArchive is the entry point: it checks
 * permissions and stream support, and opens an IArchiveCursor to step through stored items by
 * time. It also provides an IEventReader for jumping between events, builds motion and
 * application-data queries, and starts delete, protect and authentication tasks. It reports
 * timeline coverage and time-zone data as well. Queries run as tasks: Execute returns a task whose
 * GetStatus reports state, progress and hit count, and whose GetHits reads hits by index range.
 * Warning 1591 is suppressed for these undocumented public types.
 */
#pragma warning disable 1591

namespace Ixdalin.VideoSDKs.DVR.DVRProxy.Playback
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;    
    using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;


    /// <summary>
    /// Sequential values 0 to 4; IAuthentifyTask.GetManipulated reports one of these for the
    /// affected record.
    /// </summary>
    [CompilerGenerated, Guid("32A30D3D-5327-4A0D-8F3B-EB28F36BB3A3"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.RecType")]
    public enum RecType
    {
        RecType_Undefined,
        RecType_Video,
        RecType_Audio,
        RecType_AppData,
        RecType_Alarms
    }

    [CompilerGenerated, Guid("3FEAE2A9-D296-4310-9842-B9F1F9C6C015"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.MoveResult")]
    public enum MoveResult
    {
        /// <summary>
        /// Returned by every cursor move; Succeeded is 0, and EndOfStream is kept apart from Error
        /// so that reaching the end is not treated as a failure.
        /// </summary>
        MoveResult_Succeeded,
        MoveResult_EndOfStream,
        MoveResult_Error
    }

    /// <summary>
    /// Single streams are bits: Video 1, Audio 2, AppData 4. Audio_Video is 3 (1|2) and
    /// Audio_Video_AppData is 7 (1|2|4), so combined selections are ORs of single streams. These
    /// values are passed to ArchiveCursorSupportsDataStreams, CreateArchiveCursor and
    /// SelectDataStreams.
    /// </summary>
    [CompilerGenerated, Guid("26863D04-B794-4C7A-BF07-A4A7E7E77A4B"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.ArchiveDataStreams")]
    public enum ArchiveDataStreams
    {
        ArchiveDataStreams_None,
        ArchiveDataStreams_Video,
        ArchiveDataStreams_Audio,
        ArchiveDataStreams_Audio_Video,
        ArchiveDataStreams_AppData,
        ArchiveDataStreams_Audio_Video_AppData = 0x7
    }

    [CompilerGenerated, Guid("C7AEF16F-264B-4868-A346-86F6DFCAAF53"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.EventType")]
    public enum EventType
    {
        /// <summary>
        /// Chooses the kind of event that IEventReader searches for; the values run 0 to 6 and are
        /// not bits.
        /// </summary>
        EventType_None,
        EventType_Motion,
        EventType_VideoLoss,
        EventType_AudioLoss,
        EventType_Alarm,
        EventType_Continuous,
        EventType_Protected
    }

    [CompilerGenerated, Guid("37F53A42-A659-4FD4-81C9-4C531EDC3B05"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TaskStatus")]
    public enum TaskStatus
    {
        /// <summary>
        /// Shared by ITask.GetStatus and IQueryTask.GetStatus; Pending is the only state that is
        /// not final.
        /// </summary>
        TaskStatus_None,
        TaskStatus_Pending,
        TaskStatus_Cancelled,
        TaskStatus_Completed,
        TaskStatus_Error
    }

    [CompilerGenerated, Guid("37CB1781-8D2E-4328-B847-A3B720EB0D30"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TimelineItem")]
    public enum TimelineItem
    {
        /// <summary>
        /// None is 0, then there is one bit per item, from Video (1) up to ManualRecording (0x800),
        /// so one entry can carry several: Video|MotionRecording is 0x41. IArchive.GetTimeLineInfo
        /// returns an array of these.
        /// </summary>
        TimelineItem_None,
        TimelineItem_Video,
        TimelineItem_Audio,
        TimelineItem_AppData = 0x4,
        TimelineItem_Protected = 0x8,
        TimelineItem_AlarmRecording = 0x10,
        TimelineItem_PreEventAlarmRecording = 0x20,
        TimelineItem_MotionRecording = 0x40,
        TimelineItem_ContinuousRecording = 0x80,
        TimelineItem_AudioLoss = 0x100,
        TimelineItem_VideoLoss = 0x200,
        TimelineItem_PreEventMotionRecording = 0x400,
        TimelineItem_ManualRecording = 0x800
    }    

    [CompilerGenerated, Guid("A6B335A4-99B7-444A-A567-F2FEB2B88B13"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.RestrictedOperation")]
    public enum RestrictedOperation
    {
        /// <summary>
        /// Passed to IArchive.IsUserAuthorizedFor to ask whether the current user may perform the
        /// operation.
        /// </summary>
        RestrictedOperation_DeleteData,
        RestrictedOperation_AccessAppData
    }

    [CompilerGenerated, TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.Granularity"), Guid("23970177-3AF1-423F-82F0-CB26EF79CC60")]
    public enum Granularity
    {
        /// <summary>
        /// Values do not follow step length: TenMinutes (3) comes after Minute (2), and Second (4)
        /// comes after TenMinutes, so comparing values does not compare step sizes.
        /// </summary>
        Granularity_Day,
        Granularity_Hour,
        Granularity_Minute,
        Granularity_TenMinutes,
        Granularity_Second,
        Granularity_TenSeconds
    }

    /// <summary>
    /// MoveTo positions the cursor at a timestamp, and MoveNext and MovePrevious step from there;
    /// each returns items through an out array alongside a MoveResult. The two GetTimeStamp calls
    /// return a bool and set the timestamp through an out parameter.
    /// </summary>
    [TypeIdentifier, Guid("A9E7DBFF-E44E-443D-B53C-EE7319191565"), ComImport]
    public interface IArchiveCursor
    {
        [DispId(1610743808)]
        bool GetFirstTimeStamp(out DateTime timestamp);
        [DispId(1610743809)]
        bool GetLastTimeStamp(out DateTime timestamp);
        [DispId(1610743810)]
        MoveResult MovePrevious(out IItem[] items);
        [DispId(1610743811)]
        MoveResult MoveTo([In] DateTime timestamp, out IItem[] items);
        [DispId(1610743812)]
        MoveResult MoveNext(out IItem[] items);
        /// <summary>
        /// The getter and setter share one DispId, as the accessors of a COM property do.
        /// </summary>
        bool KeyItemsOnly
        {
            [DispId(1610743813)]
            get;
            [DispId(1610743813)]
            [param: In]
            set;
        }
        ArchiveDataStreams SelectedDataStreams
        {
            [DispId(1610743815)]
            get;
        }
        /// <summary>
        /// Changes which streams the cursor yields; SelectedDataStreams reads the current selection
        /// back.
        /// </summary>
        [DispId(1610743816)]
        ArchiveDataStreams SelectDataStreams([In] ArchiveDataStreams dataStreams);
    }

    [TypeIdentifier, ComImport, Guid("3D61F9E3-E22C-4B11-9E41-E97D10A786C5")]
    public interface IQueryTask
    {
        [DispId(1610743808)]
        void Cancel();
        [DispId(1610743809)]
        void GetStatus(out TaskStatus status, out int Progress, out int hitcount);
    }

    /// <summary>
    /// Redeclares Cancel and GetStatus with new, and with the base DispIds, ahead of GetHits,
    /// because a ComImport interface takes its vtable only from its own declarations; without them
    /// GetHits would fall into the first slot.
    /// </summary>
    [TypeIdentifier, ComImport, Guid("96638183-44E3-44A6-A8CE-119096CA06C1")]
    public interface IMotionQueryTask : IQueryTask
    {
        [DispId(1610743808)]
        new void Cancel();
        [DispId(1610743809)]
        new void GetStatus(out TaskStatus status, out int Progress, out int hitcount);
        /// <summary>
        /// Hits are addressed by first and last index; the hitcount from GetStatus tells how many
        /// exist.
        /// </summary>
        [DispId(1610743810)]
        IMotionQueryHit[] GetHits([In] int indexOfFirstHit, [In] int indexOfLastHit);
    }

    [TypeIdentifier, Guid("B3DA5927-53BE-4F50-A102-9021BECE7B63"), ComImport]
    public interface IMotionQueryHit
    {
        DateTime From
        {
            [DispId(1610743808)]
            get;
        }
        DateTime To
        {
            [DispId(1610743809)]
            get;
        }
    }

    [TypeIdentifier, ComImport, Guid("CB75821A-5E57-4999-B632-F5818B8B6537")]
    public interface IMotionQuery
    {
        /// <summary>
        /// Reports the detector grid as separate horizontal and vertical counts; Execute takes the
        /// chosen cells as a flat bool array plus a time range and returns a running task.
        /// </summary>
        [DispId(1610743808)]
        void GetResolutionOfDetectorGrid(out int horizontal, out int vertical);
        [DispId(1610743809)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IMotionQueryTask Execute([In] bool[] detectorCells, [In] DateTime From, [In] DateTime To);
    }

    [Guid("433E08E8-5F78-4A4E-83E6-92A05A198176"), ComImport, TypeIdentifier]
    public interface IAppDataQueryTask : IQueryTask
    {
        [DispId(1610743808)]
        new void Cancel();
        [DispId(1610743809)]
        new void GetStatus(out TaskStatus status, out int Progress, out int hitcount);
        /// <summary>
        /// From and To are int positions in the hit list, unlike the DateTime From and To on each
        /// IAppDataQueryHit.
        /// </summary>
        [DispId(1610743810)]
        IAppDataQueryHit[] GetHits([In] int From, [In] int To);
    }

    [Guid("78EFE244-0F77-4EFF-9F71-00285A4AB57C"), TypeIdentifier, ComImport]
    public interface IAppDataQueryHit
    {
        DateTime From
        {
            [DispId(1610743808)]
            get;
        }
        DateTime To
        {
            [DispId(1610743809)]
            get;
        }
        Interop.DVRProxyInterfaces.AppDataField[] Fields
        {
            [DispId(1610743810)]
            get;
        }
    }

    [TypeIdentifier, Guid("0BB9FF99-D185-44EF-8586-3D7764D9B4FC"), ComImport]
    public interface IAppDataQuery
    {
        /// <summary>
        /// Lists the field names that the archive's application data can be queried by.
        /// </summary>
        [DispId(1610743808)]
        string[] GetFieldNames();
        [DispId(1610743809)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAppDataQueryTask Execute([In] Interop.DVRProxyInterfaces.AppDataField[] Fields, [In] DateTime From, [In] DateTime To);
    }

    /// <summary>
    /// Id and Name identify the archive; the remaining members each create a cursor, reader, query
    /// or task over its recordings.
    /// </summary>
    [TypeIdentifier, ComImport, Guid("74C383B0-9085-46AB-9B3F-FC2C6A6797B4")]
    public interface IArchive
    {
        Guid Id
        {
            [DispId(1610743808)]
            get;
        }
        string Name
        {
            [DispId(1610743809)][return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(1610743810)]
        bool IsUserAuthorizedFor([In] RestrictedOperation operation);
        [DispId(1610743811)]
        bool ArchiveCursorSupportsDataStreams([In] ArchiveDataStreams dataStreams);
        [DispId(1610743812)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IArchiveCursor CreateArchiveCursor([In] ArchiveDataStreams dataStreams);
        [DispId(1610743813)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IEventReader GetEventReader();
        [DispId(1610743814)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IMotionQuery CreateMotionQuery();
        [DispId(1610743815)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAppDataQuery CreateAppDataQuery();
        /// <summary>
        /// Returns an ITask to poll with GetStatus or stop with Cancel; ProtectRange uses its bool
        /// to set or clear protection over the range.
        /// </summary>
        [DispId(1610743816)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITask DeleteRange([In] DateTime From, [In] DateTime To);
        [DispId(1610743817)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITask ProtectRange([In] DateTime From, [In] DateTime To, [In] bool Protect);
        [DispId(1610743818)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAuthentifyTask AuthentifyRange([In] DateTime From, [In] DateTime To);
        /// <summary>
        /// Takes a start time, a step granularity and an item count instead of an end time.
        /// </summary>
        [DispId(1610743819)]
        TimelineItem[] GetTimeLineInfo([In] DateTime From, [In] Granularity Granularity, [In] int ItemCount);
        /// <summary>
        /// The out parameters follow the Win32 TIME_ZONE_INFORMATION field order: bias in minutes
        /// (UTC = local time + bias), standard and daylight names as BSTRs, and transition dates as
        /// _SYSTEMTIME, each with its own extra bias.
        /// </summary>
        [DispId(1610743820)]
        uint GetLastValidWin32TimeZoneInformation(out int bias, [Out(), MarshalAs(UnmanagedType.BStr)] out string standardName, out Interop.DVRProxyInterfaces._SYSTEMTIME standardDate, out int standardBias, [Out(), MarshalAs(UnmanagedType.BStr)] out string daylightName, out Interop.DVRProxyInterfaces._SYSTEMTIME daylightDate, out int daylightBias);
    }

    /// <summary>
    /// Same shape as IQueryTask, but GetStatus reports no hit count.
    /// </summary>
    [TypeIdentifier, ComImport, Guid("C006B8F0-830B-454E-8619-DC6D6E2F6CE3")]
    public interface ITask
    {
        [DispId(1610743808)]
        void Cancel();
        [DispId(1610743809)]
        void GetStatus(out TaskStatus status, out int Progress);
    }

    /// <summary>
    /// Follows the same redeclaration pattern as IMotionQueryTask; GetManipulated returns a bool
    /// together with the record type and the timestamp.
    /// </summary>
    [ComImport, Guid("8E21FBC5-24B5-4D2C-946C-ADA380239E46"), TypeIdentifier]
    public interface IAuthentifyTask : ITask
    {
        [DispId(1610743808)]
        new void Cancel();
        [DispId(1610743809)]
        new void GetStatus(out TaskStatus status, out int Progress);
        [DispId(1610743810)]
        bool GetManipulated(out RecType RecType, out DateTime timestamp);
    }

    [Guid("30AD88C4-CE43-4D0B-BDC1-88A1872CF8D9"), ComImport, TypeIdentifier]
    public interface IEventReader
    {
        /// <summary>
        /// Searches from the reference timestamp forward, or backward in GetPreviousEvent, for the
        /// given event type; the bool tells whether resultTimestamp was found.
        /// </summary>
        [DispId(1610743808)]
        bool GetNextEvent([In] EventType EventType, [In] DateTime referenceTimestamp, out DateTime resultTimestamp);
        [DispId(1610743809)]
        bool GetPreviousEvent([In] EventType EventType, [In] DateTime referenceTimestamp, out DateTime resultTimestamp);
    }

    [Guid("8C2B4244-6452-4AA9-81F7-99CB9F5FAED6"), TypeIdentifier, ComImport]
    public interface IAppDataField
    {
        /// <summary>
        /// The getter and setter share DispId 1610743808, and both marshal the string as a BSTR.
        /// </summary>
        string Name
        {
            [DispId(1610743808)][return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610743808)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        string Value
        {
            [DispId(1610743809)][return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [DispId(1610743809)]
            set;
        }
    }
}

#pragma warning restore 1591
