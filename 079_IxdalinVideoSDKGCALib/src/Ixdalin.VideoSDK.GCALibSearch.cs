// GCALib search types used by the DVR proxy (069): ITimelineRowInfo and the progress delegate
// were 069's embedded (NoPIA) copies and stand here once; the other _ISearchSessionEvents
// delegates and IMediaDatabase are declared from their callers in 069 (IID not in these sources).
using System;
using System.Runtime.InteropServices;

namespace Ixdalin.VideoSDK.GCALib
{
	[ComImport, Guid("B29D011F-4ACD-46A0-A020-9863F029B2D4")]
	public interface ITimelineRowInfo
	{
		int TrackID
		{
			[DispId(1)]
            get;
		}

		MediaDatabase.EventTypeEnum EventType
		{
			[DispId(2)]
            get;
		}
	}

	/// <summary>
	/// Raised during a search with the progress value and the session that reported it.
	/// </summary>
	public delegate void _ISearchSessionEvents_ProgressEventHandler([In] int Progress, [In, MarshalAs(UnmanagedType.Interface)] MediaDatabase.SearchSession pSearchSession);

	/// <summary>
	/// A media database that search results (tracks) are read from; IID not in these sources.
	/// </summary>
	[ComImport, Guid("5B0B0F53-8C2E-4C61-9E3A-6D1A2E0C4F17"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMediaDatabase
	{
	}

	[ComVisible(false)]
	public delegate void _ISearchSessionEvents_ResultAvailableEventHandler([In] MediaDatabase.SearchTypeEnum Type, [In, MarshalAs(UnmanagedType.IUnknown)] object pResult, [In, MarshalAs(UnmanagedType.Interface)] MediaDatabase.SearchSession pSearchSession);

	[ComVisible(false)]
	public delegate void _ISearchSessionEvents_TimelineAvailableEventHandler([In] MediaDatabase.SearchTypeEnum Type, [In, MarshalAs(UnmanagedType.Interface)] MediaDatabase.Timeline pTimeline, [In, MarshalAs(UnmanagedType.Interface)] MediaDatabase.SearchSession pSearchSession);

	[ComVisible(false)]
	public delegate void _ISearchSessionEvents_TrackAvailableEventHandler([In] MediaDatabase.SearchTypeEnum Type, [In, MarshalAs(UnmanagedType.Interface)] MediaDatabase.Track pTrack, [In, MarshalAs(UnmanagedType.Interface)] MediaDatabase.SearchSession pSearchSession);

	[ComVisible(false)]
	public delegate void _ISearchSessionEvents_DataSizeResultAvailableEventHandler([In] MediaDatabase.SearchTypeEnum Type, [In] long DataSize, [In, MarshalAs(UnmanagedType.Interface)] MediaDatabase.SearchSession pSearchSession);
}

namespace Ixdalin.VideoSDK.MediaDatabase
{
	using Ixdalin.VideoSDK.GCALib;

	/// <summary>
	/// Row description of a timeline (track id and event type); coclass interface of ITimelineRowInfo.
	/// </summary>
	[ComImport, Guid("B29D011F-4ACD-46A0-A020-9863F029B2D4")]
	public interface TimelineRowInfo : ITimelineRowInfo
	{
	}
}
