/*
 * Declares the managed COM interop surface for a native video library: interfaces for video
 * outputs and their channels, video inputs, VCA configuration, time models, timelines, zoom views
 * and tracks, plus the bit-valued enums those interfaces return. None of the interfaces is
 * implemented in .NET. Each is marked ComImport, so the runtime routes every InternalCall member
 * through a runtime callable wrapper to the native object, either by vtable slot or by DispId
 * through IDispatch, since every one is declared dual. Derived interfaces (ITimeline2,
 * IVideoInput2, IVideoInput3) redeclare their base members with new, because interop lays out each
 * interface's vtable only from the members it declares itself.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A dual, dispatchable COM interface. Managed callers get a wrapper over a native object, and
    /// the order of member declarations fixes the vtable slots, so reordering members would send
    /// calls to the wrong native method.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Name")]
    [Guid("CC13751E-7AE3-49AB-A271-DFF9993017CE")]
    public interface IVideoOutputChannel
    {
        /// <summary>
        /// The source is marshaled as a raw IUnknown pointer, so any COM object can be passed and
        /// the native side decides whether it accepts it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void ConnectTo([In, MarshalAs(UnmanagedType.IUnknown)] object pVideoSource, [In] Ixdalin.VideoSDK.Live.AudioChannelFlags Flags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void Disconnect();
    }

    /// <summary>
    /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler turns the returned
    /// IEnumVARIANT into a .NET IEnumerator so a foreach over this collection works, and new is
    /// needed because the member hides IEnumerable.GetEnumerator.
    /// </summary>
    [ComImport, Guid("B4A1A61C-5AA5-4A49-8EF8-DCB5A66458AC"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IVideoOutputChannels : IEnumerable
    {
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Enumerated the same way as IVideoOutputChannels, through DISPID_NEWENUM and the enumerator
    /// marshaler.
    /// </summary>
    [ComImport]
    [Guid("658E2945-F0A9-4957-B015-B2D80B83D1A5")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IVideoOutputs : IEnumerable
    {
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        new IEnumerator GetEnumerator();
    }

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("567E51A2-2949-4C24-A442-3010F25F177A")]
    public interface IVideoOutput
    {
        /// <summary>
        /// The configuration travels as a COM interface pointer in both directions, typed as the
        /// DisplayConfiguration coclass from the Live namespace.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Ixdalin.VideoSDK.Live.DisplayConfiguration GetDisplayConfiguration();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void SetDisplayConfiguration([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.DisplayConfiguration pDisplayConfiguration);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("1413992C-F4A7-4935-B422-07B4F9CF2D6F")]
    public interface IVcaConfig
    {
        /// <summary>
        /// The three identifiers are passed as unsigned 32-bit values, and Language is converted
        /// from a .NET string to a BSTR for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void AttachPlugin([In] uint ViprocId, [In] uint PluginID, [In] uint Mode, [MarshalAs(UnmanagedType.BStr), In] string Language);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UploadConfiguration();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void DownloadConfiguration();
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void SetConfigTags([In, MarshalAs(UnmanagedType.Interface)] VcaConfigData pConfigTag);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void Initialize();
        /// <summary>
        /// Both the option name and its value cross the boundary as BSTRs, so options are read and
        /// written purely as strings with no typed conversion here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOption([In, MarshalAs(UnmanagedType.BStr)] string Option);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void SetOption([MarshalAs(UnmanagedType.BStr), In] string Option, [MarshalAs(UnmanagedType.BStr), In] string Value);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void Uninitialize();
    }

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("DCA813CD-A978-35EB-B91D-E40F88C47EC3")]
    public interface IVcaConfigSearchResult
    {
        /// <summary>
        /// The DispId appears on both the property and its getter, and the returned Time64 is a COM
        /// interface rather than a managed value type.
        /// </summary>
        [DispId(1)]
        Ixdalin.VideoSDK.MediaDatabase.Time64 ConfigStartTime { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; }
        [DispId(2)]
        Ixdalin.VideoSDK.MediaDatabase.Time64 ConfigEndTime { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(3)]
        VcaConfigData Configuration { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] get; }
    }

    [ComImport, Guid("557BEE5F-ED3B-45BF-B373-1FD9518B2CEF"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IVcaConfigData
    {
        /// <summary>
        /// Tags go in and come back as SAFEARRAYs of VT_UI1, which interop converts to and from
        /// byte[].
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_UI1)]
        byte[] NextTag([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_UI1), In] byte[] Current);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        VcaConfigData Clone();
    }

    [ComImport, Guid("FB07F1CC-1272-4DA3-B437-FDB5A92A02EF"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITimeModel
    {
        /// <summary>
        /// Settings is read-only here, so a caller changes the model by writing through the
        /// returned ITimeModelSettings object rather than by replacing it.
        /// </summary>
        [DispId(1)]
        ITimeModelSettings Settings { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// DateTime parameters and results marshal as OLE Automation DATE values by default, so
        /// both conversions pass through that format.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        DateTime ComputeSystemTime([In] DateTime DeviceTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        DateTime ComputeDeviceTime([In] DateTime SystemTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void InvalidateRevision();
    }

    [ComImport, Guid("926B7EC6-E14F-49DE-B500-1E69303930E7"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITimeModelSettings
    {
        /// <summary>
        /// All four settings have getters and setters, and each setter takes its value as an In
        /// parameter.
        /// </summary>
        [DispId(1)]
        DateTime DeviceTime { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [param: In] [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        DateTime SystemTime { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] set; }
        [DispId(3)]
        double Speed { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(4)]
        ulong Revision { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] set; }
    }

    [ComImport, Guid("BD22B039-F99F-49DA-922E-EF54160ADE3C"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITimeline
    {
        /// <summary>
        /// The buffer address and its size are both passed as 32-bit ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void GetRawData([In] int RawDataPointer, [In] int BufferSize);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        bool GetCell([In] int Row, [In] int Col);
    }

    /// <summary>
    /// Redeclares GetRawData and GetCell with new and the same DispIds 6 and 7 so they occupy the
    /// inherited vtable slots ahead of GetRawData2. Dropping these redeclarations would shift
    /// GetRawData2 into the wrong slot.
    /// </summary>
    [ComImport, Guid("F2E5715D-C69A-4AEC-8D3A-CA2607DCB499"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITimeline2 : ITimeline
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        new void GetRawData([In] int RawDataPointer, [In] int BufferSize);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        new bool GetCell([In] int Row, [In] int Col);
        /// <summary>
        /// Returns the data as a SAFEARRAY of bytes converted to byte[], so the caller supplies no
        /// buffer.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_UI1)]
        byte[] GetRawData2();
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("16A39468-AE53-4708-82AA-C9CA877C01DE")]
    public interface IZoomView
    {
        /// <summary>
        /// The only way to change the view: CenterX, CenterY and Scale are read-only. Doubling the
        /// zoom while keeping the centre therefore means calling Set(CenterX, CenterY, Scale * 2).
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void Set([In] double CenterX, [In] double CenterY, [In] double Scale);
        [DispId(2)]
        double CenterX { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
        [DispId(3)]
        double CenterY { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(4)]
        double Scale { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    [ComImport, Guid("C2830589-480F-44EB-98C6-C62E953B1069"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITrack
    {
        /// <summary>
        /// The playback controller is handed to the native side as an interface pointer, and the
        /// returned session comes back wrapped as the MediaSession coclass.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        MediaSession GetMediaSession([In, MarshalAs(UnmanagedType.Interface)] IPlaybackController pPlaybackController);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("9D5B1023-2469-4AAA-8D9D-FCC4530FEFA3")]
    public interface IVideoInput
    {
        /// <summary>
        /// Without a MarshalAs, a bool result on a COM interface marshals as VARIANT_BOOL.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        bool GetSignalState();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        bool GetMotionState();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        bool GetAlarmState();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DataStream CreateStream();
    }

    /// <summary>
    /// Uses the same DISPID_NEWENUM enumerator pattern as the output collections.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("BDE924B7-031E-42EE-B5FA-BF8A7DBB730C")]
    public interface IVideoInputs : IEnumerable
    {
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Declaration order sets the vtable here. Stream through CameraController (DispIds 1 to 5)
    /// take the first slots, then the redeclared IVideoInput and IVideoInput2 members keep their
    /// DispIds 6 to 12, and GetStream comes last at 13.
    /// </summary>
    [ComImport, Guid("105497EC-9C88-4E0C-A7B5-46E3D8027CC1"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IVideoInput3 : IVideoInput2
    {
        [DispId(1)]
        DataStream Stream { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(3)]
        int Brightness { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(4)]
        int Contrast { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(5)]
        Ixdalin.VideoSDK.Live.CameraController CameraController { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        new bool GetSignalState();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        new bool GetMotionState();
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        new bool GetAlarmState();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new DataStream CreateStream();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        new RecordingStateEnum GetRecordingState();
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        new VideoInputStateEnum GetVideoInputState();
        /// <summary>
        /// Returns a state value and also writes ConfigId through a by-reference out parameter.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new int GetMotionDetectorsState(out int ConfigId);
        /// <summary>
        /// Unlike CreateStream, this takes an IDataStreamConfig pointer that the native side
        /// receives with the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        DataStream GetStream([In, MarshalAs(UnmanagedType.Interface)] IDataStreamConfig pConfig);
    }

    /// <summary>
    /// Bit values meant to be combined. It has no [Flags] attribute, so ToString on a combination
    /// prints the number. The second group shifts the first left by 16: rseRecording is 0x1 and
    /// rseRecording2 is 0x10000, and rseError is 0x4000 while rseError2 is 0x40000000.
    /// </summary>
    public enum RecordingStateEnum
    {
        rseRecording = 1,
        rsePreEvent = 2,
        rseAlarm = 4,
        rseMotion = 8,
        rseStandBy = 0x10,
        rseContinuous = 0x20,
        rseManual = 0x40,
        rsePostEvent = 0x80,
        rseVideoLoss = 0x100,
        rseVirtualAlarm = 0x200,
        rseError = 0x4000,
        /// <summary>
        /// For example, 0x10009 decodes as rseRecording | rseMotion | rseRecording2, which a caller
        /// tests with separate bitwise ANDs.
        /// </summary>
        rseRecording2 = 0x10000,
        rsePreEvent2 = 0x20000,
        rseAlarm2 = 0x40000,
        rseMotion2 = 0x80000,
        rseStandBy2 = 0x100000,
        rseContinuous2 = 0x200000,
        rsePostEvent2 = 0x800000,
        rseVideoLoss2 = 0x1000000,
        rseVirtualAlarm2 = 0x2000000,
        rseError2 = 0x40000000
    }

    /// <summary>
    /// speAllowUnencryptedConnections is 3, which contains the 2 bit. A test such as (value &amp;
    /// speAllowUnencryptedMediaNetwork) != 0 is therefore true for it, and it needs (value &amp; 3)
    /// == 3 to be told apart.
    /// </summary>
    public enum SecurityPropertiesEnum
    {
        speAllowUnencryptedConnections = 3,
        speAllowUnencryptedMediaNetwork = 2,
        speAllowUnencryptedMediaExports = 4,
        speAllowDeprecatedTLSVersions = 8,
        speAllowNoForwardSecrecy = 0x10,
        speAllowDirectIscsiReplay = 0x20
    }

    /// <summary>
    /// Redeclares the four IVideoInput members with new and their original DispIds so they fill the
    /// first vtable slots before the two state getters and GetMotionDetectorsState.
    /// </summary>
    [ComImport, Guid("8C3DD500-D779-48A0-943E-27FE125AC4C6"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IVideoInput2 : IVideoInput
    {
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        new bool GetSignalState();
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        new bool GetMotionState();
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        new bool GetAlarmState();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new DataStream CreateStream();
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        RecordingStateEnum GetRecordingState();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        VideoInputStateEnum GetVideoInputState();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        int GetMotionDetectorsState(out int ConfigId);
    }

    /// <summary>
    /// visNone is 0, meaning no bits are set. The other values are single bits, so 0x44 means
    /// visTooDark together with visVideoLoss.
    /// </summary>
    public enum VideoInputStateEnum
    {
        visNone = 0,
        visGlobalChange = 1,
        visTooBright = 2,
        visTooDark = 4,
        visTooNoisy = 8,
        visTooBlurry = 0x10,
        visReferenceCheck = 0x20,
        visVideoLoss = 0x40,
        visMotion = 0x80,
        visAlarm = 0x100,
        visInvalidConfiguration = 0x200,
        visFlame = 0x400,
        visSmoke = 0x800
    }
}
