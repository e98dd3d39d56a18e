/*
 * Declares the COM contracts for live DVR devices: state enums, the relay and video-input
 * interfaces, their event-sink callbacks and a PTZ control interface. A caller reads current state
 * from an IVideoInput or IRelay through its properties. To get change notifications, it implements
 * the matching sink interface and passes it to AddEventSink; each callback receives the sender and
 * the new enum value. IVideoInput also hands out its related audio, PTZ and live-stream objects.
 * Warning 1591 is suppressed because these public types carry no XML docs.
 */
#pragma warning disable 1591

namespace Ixdalin.VideoSDKs.DVR.DVRProxy.Live
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using Ixdalin.VideoSDKs.DVR.DVRProxy;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;


    /// <summary>
    /// TypeIdentifier pairs a scope Guid with the full type name, so this declaration is treated as
    /// equivalent to any other declaration with the same pair; every enum in this namespace uses
    /// the same scope Guid.
    /// </summary>
    [CompilerGenerated, Guid("789D963B-2F56-49A3-B79C-C7C95F636898"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RelayStatus")]
    public enum RelayStatus
    {
        /// <summary>
        /// No explicit values, so None is 0, On is 1 and Off is 2; default(RelayStatus) is
        /// therefore None.
        /// </summary>
        RelayStatus_None,
        RelayStatus_On,
        RelayStatus_Off
    }

    [CompilerGenerated, Guid("94D0987D-7F68-40B9-BBCA-116F04999FAF"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalQuality")]
    public enum VideoInputSignalQuality
    {
        /// <summary>
        /// Each non-OK value is a separate bit (1, 2, 4, 8), unlike the sequential enums beside it;
        /// OK is the only value with no bit set, and TooDark combined with TooNoisy would be 6,
        /// which has no name of its own.
        /// </summary>
        VideoInputSignalQuality_OK = 0,
        VideoInputSignalQuality_TooBright = 1,
        VideoInputSignalQuality_TooDark = 2,
        VideoInputSignalQuality_TooNoisy = 4,
        VideoInputSignalQuality_TamperDetected = 8
    }

    [CompilerGenerated, Guid("609EDF71-0216-4349-8B57-E9CA4E9B5A33"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalPresence")]
    public enum VideoInputSignalPresence
    {
        /// <summary>
        /// None is 0, separate from both Present (1) and NotPresent (2), so an unset value claims
        /// neither.
        /// </summary>
        VideoInputSignalPresence_None,
        VideoInputSignalPresence_Present,
        VideoInputSignalPresence_NotPresent
    }

    [CompilerGenerated, Guid("2A884657-66DD-47F0-869C-6C2374E1E7EE"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Live.MotionDetection")]
    public enum MotionDetection
    {
        /// <summary>
        /// A zero value means NotSupported, not NotDetected (2), so a default value does not say
        /// that nothing moved.
        /// </summary>
        MotionDetection_NotSupported,
        MotionDetection_Detected,
        MotionDetection_NotDetected
    }

    [CompilerGenerated, Guid("045EBC2F-B2BD-44B6-B425-14A914DE4664"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RecordingMode")]
    public enum RecordingMode
    {
        /// <summary>
        /// Values run 0 to 6 in order, so they are not bit flags: Alarm is 5, which equals
        /// Motion|Continuous.
        /// </summary>
        RecordingMode_None,
        RecordingMode_Continuous,
        RecordingMode_PreEvent,
        RecordingMode_ContinuousAndPreEvent,
        RecordingMode_Motion,
        RecordingMode_Alarm,
        RecordingMode_Manual
    }

    /// <summary>
    /// The caller implements this interface and registers it through IRelay.AddEventSink;
    /// StatusChanged delivers the relay that changed and its new status.
    /// </summary>
    [CompilerGenerated, Guid("3B964BF1-2AF9-478C-9D06-898848EECC1A"), TypeIdentifier, ComImport]
    public interface IRelayEventSink
    {
        [DispId(1)]
        void StatusChanged([In, MarshalAs(UnmanagedType.Interface)] IRelay sender, [In] RelayStatus newVal);
    }

    /// <summary>
    /// The four callbacks, with DispIds 1 to 4, match the four state properties of IVideoInput; the
    /// sender argument lets one sink object serve several inputs.
    /// </summary>
    [CompilerGenerated, Guid("5B0A08E1-5D70-44D9-BF61-E889BA75D405"), ComImport, TypeIdentifier]
    public interface IVideoInputEventSink
    {
        [DispId(1)]
        void SignalPresenceChanged([In, MarshalAs(UnmanagedType.Interface)] IVideoInput sender, [In] VideoInputSignalPresence newVal);
        [DispId(2)]
        void SignalQualityChanged([In, MarshalAs(UnmanagedType.Interface)] IVideoInput sender, [In] VideoInputSignalQuality newVal);
        [DispId(3)]
        void RecordingModeChanged([In, MarshalAs(UnmanagedType.Interface)] IVideoInput sender, [In] RecordingMode newVal);
        [DispId(4)]
        void MotionDetectionChanged([In, MarshalAs(UnmanagedType.Interface)] IVideoInput sender, [In] MotionDetection newVal);
    }

    /// <summary>
    /// ComImport calls go through the vtable in declaration order, so reordering or inserting
    /// members here would reach the wrong native method; speeds are plain ints, and Move sets pan
    /// and tilt in one call.
    /// </summary>
    [ComImport, Guid("10ED3896-6CEC-3E02-9F37-95CD3ED0F799"), CompilerGenerated, TypeIdentifier]
    public interface IPTZControlAsync
    {
        void Focus([In] int FocusSpeed);
        void Iris([In] int IrisSpeed);
        void Move([In] int PanSpeed, [In] int TiltSpeed);
        void MoveToPreposition([In, MarshalAs(UnmanagedType.BStr)] string preposition);
        void SendCommand([In, MarshalAs(UnmanagedType.BStr)] string command);
        void Zoom([In] int ZoomSpeed);
        void Close();
    }

    /// <summary>
    /// Opens with Id, Name, DeviceType, Description and Factory, in the same order and with the
    /// same DispIds as IRelay, then adds the signal, recording and motion state, a timestamp, and
    /// the related audio, PTZ and live-stream objects.
    /// </summary>
    [TypeIdentifier, Guid("239845F6-A5C8-4A3A-82B2-47669CCBE75B"), ComImport]
    public interface IVideoInput : Ixdalin.VideoSDKs.DVR.DVRProxy.Core.ISubDevice
    {
        [DispId(1610743808)]
        Guid Id { get; }
        [DispId(1610743809)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1610743810)]
        SubDeviceType DeviceType { get; }
        [DispId(1610743811)]
        string Description { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1610743812)]
        IServiceFactory Factory { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1610743813)]
        VideoInputSignalPresence SignalPresence { get; }
        [DispId(1610743814)]
        VideoInputSignalQuality SignalQuality { get; }
        [DispId(1610743815)]
        RecordingMode RecordingMode { get; }
        [DispId(1610743816)]
        MotionDetection MotionDetection { get; }
        [DispId(1610743817)]
        DateTime timestamp { get; }
        [DispId(1610743818)]
        IAudioInput AudioInput { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1610743819)]
        IPTZControl PTZControl { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1610743820)]
        ILiveStream LiveStream { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Takes the sink as a COM interface pointer; RemoveEventSink detaches a sink that was
        /// added this way.
        /// </summary>
        [DispId(1610743821)]
        void AddEventSink([In, MarshalAs(UnmanagedType.Interface)] IVideoInputEventSink pEventSink);
        [DispId(1610743822)]
        void RemoveEventSink([In, MarshalAs(UnmanagedType.Interface)] IVideoInputEventSink pEventSink);
    }

    /// <summary>
    /// SwitchOn and SwitchOff drive the relay, status and timestamp report its current state, and
    /// registered IRelayEventSink objects receive StatusChanged.
    /// </summary>
    [TypeIdentifier, Guid("767AD30A-385C-49C0-97DA-ED4CC38E7089"), ComImport]
    public interface IRelay : Ixdalin.VideoSDKs.DVR.DVRProxy.Core.ISubDevice
    {
        [DispId(1610743808)]
        Guid Id { get; }
        [DispId(1610743809)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1610743810)]
        SubDeviceType DeviceType { get; }
        [DispId(1610743811)]
        string Description { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1610743812)]
        IServiceFactory Factory { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1610743813)]
        RelayStatus status { get; }
        [DispId(1610743814)]
        DateTime timestamp { get; }
        [DispId(1610743815)]
        void SwitchOn();
        [DispId(1610743816)]
        void SwitchOff();
        [DispId(1610743817)]
        void AddEventSink([In, MarshalAs(UnmanagedType.Interface)] IRelayEventSink pEventSink);
        [DispId(1610743818)]
        void RemoveEventSink([In, MarshalAs(UnmanagedType.Interface)] IRelayEventSink pEventSink);
    }
}
