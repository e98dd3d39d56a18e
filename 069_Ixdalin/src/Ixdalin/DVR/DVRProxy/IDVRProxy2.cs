/*
 * Declares the interfaces the DVR proxy uses for long-running range operations on an archive
 * (authentify, delete, protect), the sinks that receive their progress, and a few extension
 * contracts for subdevices, relays, video inputs and live streams. Each range-task interface
 * extends IModifyRangeAsync, repeats its members with the same DispIds, and adds one operation at
 * 0x60020005 that takes an archive, a transaction id and a From/To window. A caller registers an
 * IModifyRangeTaskStatus sink, starts the operation, and gets OnStatus calls carrying the same
 * transaction id, or polls GetStatus instead.
 */
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using System;
using System.Runtime.InteropServices;
using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;

namespace Ixdalin.DVR.DVRProxy
{
    using TaskStatus = Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TaskStatus;
    using VideoComprType = Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType;
    /// <summary>
    /// The inherited members are declared again, in the same order and with the same DispIds as
    /// IModifyRangeAsync, so this interface's own COM layout includes them; changing an id or the
    /// order breaks calls through it.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("84565C87-E384-3374-8F95-F8FEC300CAB7")]
    public interface IAuthentifyRangeAsync : IModifyRangeAsync
    {
        [DispId(0x60020000)]
        void AddEventSink([In, MarshalAs(UnmanagedType.Interface)] IModifyRangeTaskStatus eventSink);
        [DispId(0x60020001)]
        void RemoveEventSink([In, MarshalAs(UnmanagedType.Interface)] IModifyRangeTaskStatus eventSink);
        [DispId(0x60020002)]
        void Cancel();
        /// <summary>
        /// The new keyword hides IModifyRangeAsync.Close while keeping DispId 0x60020003, so both
        /// names reach the same COM member.
        /// </summary>
        [DispId(0x60020003)]
        new void Close();
        /// <summary>
        /// Returns through out parameters the same status and progress pair that sinks get in
        /// OnStatus, so a caller without a sink can poll.
        /// </summary>
        [DispId(0x60020004)]
        void GetStatus(out TaskStatus status, out int Progress);
        /// <summary>
        /// The transaction id is passed back in OnStatus, which lets one sink tell this request
        /// apart from others.
        /// </summary>
        [DispId(0x60020005)]
        void AuthentifyRange([In, MarshalAs(UnmanagedType.Interface)] IArchive archive, [In] int trasactionId, [In] DateTime From, [In] DateTime To);
    }

    /// <summary>
    /// Because this derives from IModifyRangeTaskStatus, an implementer can be passed to
    /// AddEventSink and also receive a per-timestamp callback.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IAuthentifyRangeTaskStatus : IModifyRangeTaskStatus
    {
        void OnManipulated(int transactionId, DateTime timestamp);
    }


    [ComImport, TypeIdentifier, Guid("DCB2AB78-1BCC-3042-8397-FD96A5F0A024")]
    public interface IDeleteRangeAsync : IModifyRangeAsync
    {
        [DispId(0x60020000)]
        void AddEventSink([In, MarshalAs(UnmanagedType.Interface)] IModifyRangeTaskStatus eventSink);
        [DispId(0x60020001)]
        void RemoveEventSink([In, MarshalAs(UnmanagedType.Interface)] IModifyRangeTaskStatus eventSink);
        [DispId(0x60020002)]
        void Cancel();
        [DispId(0x60020003)]
        new void Close();
        [DispId(0x60020004)]
        void GetStatus(out TaskStatus status, out int Progress);
        [DispId(0x60020005)]
        void DeleteRange([In, MarshalAs(UnmanagedType.Interface)] IArchive archive, [In] int trasactionId, [In] DateTime From, [In] DateTime To);
    }

    /// <summary>
    /// Separate from IDisposable and COM-visible.
    /// </summary>
    [ComVisible(true)]
    public interface IDisposableEx
    {
        void DisposeEx();
    }

    internal interface ILiveStreamEx
    {
        void OnLiveStream(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.MediaItem[] items);
    }

    /// <summary>
    /// Holds LiveStreamEx subscribers and two flags; Convert maps service MediaItem values to proxy
    /// IItem values.
    /// </summary>
    internal interface ILiveStreamMgr
    {
        void Add(LiveStreamEx subscriber);
        void Remove(LiveStreamEx subscriber);
        bool Subscribe { get; set; }
        bool KeyFramesOnly { get; set; }
        /// <summary>
        /// Input and output types come from different namespaces, DVRService.DataContracts in and
        /// DVRProxy.DataContracts out.
        /// </summary>
        Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IItem[] Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.MediaItem[] items);
    }

    /// <summary>
    /// Status sink shared by all range tasks; transactionId identifies the request the status and
    /// progress belong to.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("07178B7E-C94A-37BB-8651-684B2408457C"), TypeIdentifier]
    public interface IModifyRangeTaskStatus
    {
        // Methods
        void OnStatus([In] int transactionId, [In] TaskStatus status, [In] int Progress);
    }

    /// <summary>
    /// Base contract for range tasks, with DispIds starting at 0x60020000 that every derived task
    /// interface repeats.
    /// </summary>
    [ComImport, Guid("AA34F530-81EC-30F2-9BBC-1C46DC4173E7"), TypeIdentifier]
    public interface IModifyRangeAsync
    {
        [DispId(0x60020000)]
        void AddEventSink([In, MarshalAs(UnmanagedType.Interface)] IModifyRangeTaskStatus eventSink);
        [DispId(0x60020001)]
        void RemoveEventSink([In, MarshalAs(UnmanagedType.Interface)] IModifyRangeTaskStatus eventSink);
        [DispId(0x60020002)]
        void Cancel();
        [DispId(0x60020003)]
        void Close();
        [DispId(0x60020004)]
        void GetStatus(out TaskStatus status, out int Progress);
    }

    [ComImport]
    [Guid("69B48C60-CA85-363E-81FB-9AEF1081C5D4")]
    [TypeIdentifier]
    public interface IProtectRangeAsync : IModifyRangeAsync
    {
        [DispId(0x60020000)]
        void AddEventSink([In, MarshalAs(UnmanagedType.Interface)] IModifyRangeTaskStatus eventSink);
        [DispId(0x60020001)]
        void RemoveEventSink([In, MarshalAs(UnmanagedType.Interface)] IModifyRangeTaskStatus eventSink);
        [DispId(0x60020002)]
        void Cancel();
        [DispId(0x60020003)]
        new void Close();
        [DispId(0x60020004)]
        void GetStatus(out TaskStatus status, out int Progress);
        /// <summary>
        /// Takes the same arguments as the other range operations plus the Protect flag.
        /// </summary>
        [DispId(0x60020005)]
        void ProtectRange([In, MarshalAs(UnmanagedType.Interface)] IArchive archive, [In] int trasactionId, [In] DateTime From, [In] DateTime To, [In] bool Protect);
    }

    [ComVisible(true)]
    public interface IRelayAsync
    {
        void SwitchOff();
        void SwitchOn();
    }

    /// <summary>
    /// This interface defines some extended functions on subdevice
    /// </summary>
    [ComVisible(false)]
    public interface ISubDeviceEx
    {
        SubDeviceInfo SubDeviceInfo { get; set; }
        event EventHandler<SubDeviceChangedEventArgs> SubDeviceChanged;
        DVRProxy DVRProxy { get; set; }
    }

    /// <summary>
    /// This interface provides additional encoding information to VideoInput component.
    /// </summary>
    [ComVisible(true)]
    public interface IVideoInput2
    {
        /// <summary>
        /// Read-only; VideoComprType is aliased above to the DVRProxy.DataContracts type.
        /// </summary>
        VideoComprType EncodingType { get; }
    }
}
