/*
 * Declares COM interop contracts for a sparse timeline: a grid of RowCount by ColCount boolean
 * cells with a granularity, a search type and start and end times. Cells can be read one at a time
 * with GetCell or in bulk as raw bitmap data. ITimeline2 redeclares every ITimeline member with
 * its DispId and adds GetRawData2, which returns the bitmap as a byte SAFEARRAY instead of writing
 * into a caller-supplied buffer. ITime64 holds a UTC DateTime, ITimelineRowInfo describes a row by
 * track and event type, and the delegate matches a search session's progress event.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixdalin.VideoSDK.GCALib
{
	

	[ComImport, Guid("BD22B039-F99F-49DA-922E-EF54160ADE3C"), TypeIdentifier]
	public interface ITimeline
	{
		// Retrieve information about data represented in this sparse timeline.
		MediaDatabase.SearchTypeEnum SearchType
		{
			[DispId(1)]
            get;
		}
		int Granularity
		{
			[DispId(2)]
            get;
		}
		int RowCount
		{
			[DispId(3)]
            get;
		}
		int ColCount
		{
			[DispId(4)]
            get;
		}

		// Provide access to the bitmap data in this sparse timeline.
		[DispId(6)]
		void GetRawData([In] int RawDataPointer, [In] int BufferSize);

		/// <summary>
		/// Each call reads a single cell, so reading a whole grid this way takes RowCount times
		/// ColCount COM calls.
		/// </summary>
		[DispId(7)]
		bool GetCell([In] int Row, [In] int Col);
		MediaDatabase.Time64 StartTime
		{
			[DispId(8)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		MediaDatabase.Time64 EndTime
		{
			[DispId(9)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport, Guid("41E4D918-8F9E-4759-8546-6F85DFDFDBDE"), TypeIdentifier]
	public interface ITime64
	{
		/// <summary>
		/// Getter and setter share DispId 1, forming one COM property with get and put accessors.
		/// </summary>
		DateTime UTC
		{
			[DispId(1)]
			get;
			[DispId(1)]
			[param: In]
            set;
		}
	}

	[ComImport, Guid("B29D011F-4ACD-46A0-A020-9863F029B2D4"), TypeIdentifier]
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
	/// Members are repeated with new and the same DispIds 1 to 9 so this interface's COM layout
	/// matches ITimeline before DispId 10 is added.
	/// </summary>
	[ComImport, Guid("F2E5715D-C69A-4AEC-8D3A-CA2607DCB499"), TypeIdentifier]
	public interface ITimeline2 : ITimeline
	{
		// Retrieve information about data represented in this sparse timeline.
		new MediaDatabase.SearchTypeEnum SearchType
		{
			[DispId(1)]
            get;
		}
		new int Granularity
		{
			[DispId(2)]
            get;
		}
		new int RowCount
		{
			[DispId(3)]
            get;
		}
		new int ColCount
		{
			[DispId(4)]
            get;
		}

		// Provide access to the bitmap data in this sparse timeline.
		[DispId(6)]
        new void GetRawData([In] int RawDataPointer, [In] int BufferSize);

		[DispId(7)]
        new bool GetCell([In] int Row, [In] int Col);
		new MediaDatabase.Time64 StartTime
		{
			[DispId(8)][return: MarshalAs(UnmanagedType.Interface)]
            get;
		}
		new MediaDatabase.Time64 EndTime
		{
			[DispId(9)][return: MarshalAs(UnmanagedType.Interface)]
            get;
		}

		// Provide access to the bitmap data in this sparse timeline.
		[DispId(10)][return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)]
		byte[] GetRawData2();
	}

	/// <summary>
	/// TypeIdentifier gives the scope and full name used to match this embedded delegate with the
	/// same type in other assemblies.
	/// </summary>
	[TypeIdentifier("157E83C8-70E4-4797-847C-5ADCA62A8797", "Ixdalin.VideoSDK.GCALib._ISearchSessionEvents_ProgressEventHandler")]
	public delegate void _ISearchSessionEvents_ProgressEventHandler([In] int Progress, [In, MarshalAs(UnmanagedType.Interface)] MediaDatabase.SearchSession pSearchSession);

}
