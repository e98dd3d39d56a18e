// Types of the GCALib type library that the other declarations of this assembly, and its users
// (053 VsdkDeviceDetector, 029 OnvifDeviceProxy, 092 ONVIFLib), name but that were not declared.
// Written as the type-library importer writes them: a coclass interface carries the IID of its
// default interface, and an _IXxxEvents_Event interface maps the source dispinterface to .NET
// events through its _EventProvider. Only the members that callers use are declared.
// IIDs that neither these sources nor the embedded copies in 069 give are marked "IID not in these
// sources": they are placeholders and must be replaced by the registered type library's values
// before the declarations are used against the COM server on Windows.

namespace Ixdalin.VideoSDK
{
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("557BEE5F-ED3B-45BF-B373-1FD9518B2CEF")]
    [CoClass(typeof(VcaConfigDataClass))]
    public interface VcaConfigData : Ixdalin.VideoSDK.GCALib.IVcaConfigData
    {
    }

    [ComImport]
    [Guid("53AEB469-A05F-4C24-A3CA-83FFDFBEF547")]
    public interface DataStream : Ixdalin.VideoSDK.GCALib.IDataStream
    {
    }

    /// <summary>
    /// IID not in these sources.
    /// </summary>
    [ComImport]
    [Guid("5781D922-48AD-4FAB-BD4E-27804C728451")]
    public interface MediaSession
    {
    }
}

namespace Ixdalin.VideoSDK.Device
{
    using System.Runtime.InteropServices;
    using Ixdalin.VideoSDK.GCALib;

    [ComImport]
    [Guid("6334CB61-79B5-4F92-A98F-30C017804F2D")]
    [CoClass(typeof(DeviceProxyClass))]
    public interface DeviceProxy : IDeviceProxy, _IDeviceProxyEvents_Event
    {
    }

    [ComImport]
    [Guid("72452DB5-5FDE-4A04-ACD7-D420E4433810")]
    [CoClass(typeof(DeviceConnectorClass))]
    public interface DeviceConnector : IDeviceConnector, _IDeviceConnectorEvents_Event
    {
    }

    [ComImport]
    [Guid("A1EF2474-818F-422D-9D4D-22F55ED5AA5D")]
    [CoClass(typeof(DeviceFinderClass))]
    public interface DeviceFinder : IDeviceFinder2, _IDeviceFinderEvents_Event
    {
    }

    [ComImport]
    [Guid("FCCA7728-205D-4CF4-B491-54DF854C5632")]
    [CoClass(typeof(DeviceInfosClass))]
    public interface DeviceInfos : IDeviceInfos
    {
    }

    /// <summary>
    /// Handed out by the device finder; not creatable. IID of IDeviceInfo, see there.
    /// </summary>
    [ComImport]
    [Guid("9C135140-48C2-4A3B-94E4-F7A60A5488E8")]
    public interface DeviceInfo : IDeviceInfo
    {
    }

    [ComImport]
    [Guid("D03C333F-70D1-4501-BAC1-ED4DD1F751F9")]
    [CoClass(typeof(CertificatesClass))]
    public interface Certificates : ICertificates
    {
    }

    /// <summary>
    /// IID of ICertificate, see there.
    /// </summary>
    [ComImport]
    [Guid("A65D082C-000F-40B8-96C3-7A5C94A86451")]
    public interface Certificate : ICertificate
    {
    }
}

namespace Ixdalin.VideoSDK.MediaDatabase
{
    using System.Runtime.InteropServices;
    using Ixdalin.VideoSDK.GCALib;

    /// <summary>
    /// Same IID as the embedded copy of ITime64 in 069.
    /// </summary>
    [ComImport]
    [Guid("41E4D918-8F9E-4759-8546-6F85DFDFDBDE")]
    public interface Time64 : ITime64
    {
    }

    [ComImport]
    [Guid("0B30CBE5-A581-4F18-846A-7F4C3F5614AA")]
    [CoClass(typeof(SearchSessionClass))]
    public interface SearchSession : ISearchSession, _ISearchSessionEvents_Event
    {
    }

    [ComImport]
    [Guid("B18FE583-6CA4-4199-A9E7-CCA99A89EC23")]
    [CoClass(typeof(PlaybackControllerClass))]
    public interface PlaybackController : IPlaybackController, _IPlaybackControllerEvents_Event
    {
    }

    [ComImport]
    [Guid("F2E5715D-C69A-4AEC-8D3A-CA2607DCB499")]
    [CoClass(typeof(TimelineClass))]
    public interface Timeline : ITimeline2, _ITimelineEvents_Event
    {
    }

    [ComImport]
    [Guid("C2830589-480F-44EB-98C6-C62E953B1069")]
    [CoClass(typeof(TrackClass))]
    public interface Track : ITrack
    {
    }

    /// <summary>
    /// Values as in the embedded copy of this enum in 069.
    /// </summary>
    public enum EventTypeEnum
    {
        eteNone = 0,
        eteContact = 1,
        eteRelay = 2,
        eteVideoSignal = 3,
        eteMotion = 4,
        eteSystem = 5,
        eteVideoRecorded = 6,
        eteAudioRecorded = 7,
        eteVideoLoss = 8,
        eteProtected = 9,
        eteOffline = 10,
        eteBookmark = 11,
        eteRemoteAlarm = 12,
        etePreAlarmRecording = 13,
        eteAlarmRecording = 14,
        eteMotionRecording = 15,
        eteVideoLossRecording = 16,
        eteRemoteAlarmRecording = 17,
        eteContactTrigger = 20,
        eteMotionTrigger = 21,
        eteTextTrigger = 22,
        eteText = 23,
        eteRestricted = 24,
    }
}

namespace Ixdalin.VideoSDK.Live
{
    using System.Runtime.InteropServices;
    using Ixdalin.VideoSDK.GCALib;

    [ComImport, Guid("AAC714C6-2E20-415D-9D57-D906280E336F"), CoClass(typeof(AlarmInputsClass))]
    public interface AlarmInputs : IAlarmInputs, _IAlarmInputsEvents_Event
    {
    }

    [ComImport, Guid("23BF1E0D-B071-492D-88C7-86BD45B7C846"), CoClass(typeof(AlarmInputClass))]
    public interface AlarmInput : IAlarmInput, _IAlarmInputEvents_Event
    {
    }

    [ComImport, Guid("DDBCA71F-5995-4FFA-966A-0B5A978F7FAE"), CoClass(typeof(AudioInputsClass))]
    public interface AudioInputs : IAudioInputs, _IAudioInputsEvents_Event
    {
    }

    [ComImport, Guid("6E2276C0-C93C-4FB0-83B1-8F6E908AFAD1"), CoClass(typeof(AudioOutputClass))]
    public interface AudioOutput : IAudioOutput, _IAudioOutputEvents_Event
    {
    }

    [ComImport, Guid("B59E8E07-9B8C-453D-AD2B-D7DA0A7C36C3"), CoClass(typeof(AudioOutputsClass))]
    public interface AudioOutputs : IAudioOutputs, _IAudioOutputsEvents_Event
    {
    }

    [ComImport, Guid("4BB19EC4-6DE4-43D9-BE3C-43C5BDB0E33F"), CoClass(typeof(AuxCommandClass))]
    public interface AuxCommand : IAuxCommand
    {
    }

    [ComImport, Guid("48539692-174F-4DE6-A1AC-F9FFD7DE9C3E"), CoClass(typeof(AuxCommandsClass))]
    public interface AuxCommands : IAuxCommands, _IAuxCommandsEvents_Event
    {
    }

    [ComImport, Guid("7CF6E569-67E7-414A-984C-C85E8EB81770"), CoClass(typeof(BasicLatencyStatisticsEstimatorClass))]
    public interface BasicLatencyStatisticsEstimator : IBasicLatencyStatisticsEstimator
    {
    }

    [ComImport, Guid("C8E21C13-4ACB-4B45-A049-A7C748FF4478"), CoClass(typeof(CameraControllerClass))]
    public interface CameraController : ICameraController
    {
    }

    [ComImport, Guid("ADF07C8C-56F3-491C-B4FC-FA93EB52569B"), CoClass(typeof(RelayClass))]
    public interface Relay : IRelay, _IRelayEvents_Event
    {
    }

    [ComImport, Guid("735DEE33-C6E0-4E6A-BF84-4B61612534D7"), CoClass(typeof(RelaysClass))]
    public interface Relays : IRelays, _IRelaysEvents_Event
    {
    }

    [ComImport, Guid("4C281F4B-79BC-474D-82C2-BF33323E4F7D"), CoClass(typeof(NameValuePairsClass))]
    public interface NameValuePairs : INameValuePairs, _INameValuePairsEvents_Event
    {
    }

    /// <summary>
    /// IID not in these sources.
    /// </summary>
    [ComImport, Guid("FD7B94A7-A415-4CE5-A550-739C2205A227")]
    public interface NameValuePair
    {
    }

    [ComImport, Guid("9D5B1023-2469-4AAA-8D9D-FCC4530FEFA3")]
    public interface VideoInput : IVideoInput
    {
    }

    [ComImport, Guid("567E51A2-2949-4C24-A442-3010F25F177A")]
    public interface VideoOutput : IVideoOutput
    {
    }

    /// <summary>
    /// IID not in these sources.
    /// </summary>
    [ComImport, Guid("351F9AA0-6F4F-46C5-80AF-675F987DB661")]
    public interface DisplayConfiguration
    {
    }

    [ComImport, Guid("1413992C-F4A7-4935-B422-07B4F9CF2D6F")]
    public interface VcaConfig : IVcaConfig
    {
    }

    /// <summary>
    /// State reported by _IVcaConfigEvents.StateChanged; its values are not in these sources.
    /// </summary>
    public enum VcaConfigStates
    {
    }
}

namespace Ixdalin.VideoSDK.GCALib
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Ixdalin.VideoSDK.Device;
    using Ixdalin.VideoSDK.MediaDatabase;

    // Enumerations whose values are not in these sources; only their names are used here.
    public enum CodingEnum
    {
    }

    public enum MediaTypeEnum
    {
    }

    public enum StreamingProtocolEnum
    {
    }

    public enum ImgProcConfigTypeEnum
    {
    }

    /// <summary>
    /// What the device finder reports for one device. IID not in these sources.
    /// </summary>
    [ComImport]
    [Guid("9C135140-48C2-4A3B-94E4-F7A60A5488E8")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDeviceInfo
    {
        [DispId(1)]
        string IPAddress { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(2)]
        string URL { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(3)]
        string Name { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(4)]
        string Description { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(5)]
        DeviceTypeEnum Type { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(6)]
        string ProgID { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(7)]
        DeviceSubtypeEnum SubType { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(8)]
        string MacAddress { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(9)]
        bool Audio { [DispId(9), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// IID not in these sources.
    /// </summary>
    [ComImport, Guid("A65D082C-000F-40B8-96C3-7A5C94A86451"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICertificate
    {
    }

    /// <summary>
    /// IID not in these sources.
    /// </summary>
    [ComImport, Guid("CE042D7B-8FF1-408C-AD05-140546EA8B54"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IStatistic
    {
    }

    /// <summary>
    /// IID not in these sources.
    /// </summary>
    [ComImport, Guid("1EFA6D1A-698B-4243-8383-29B70729C40A"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IStatistics
    {
    }

    /// <summary>
    /// IID not in these sources.
    /// </summary>
    [ComImport, Guid("37B94FC0-5944-4516-B62D-B5FE421A349A"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDataStreamConfig
    {
    }

    /// <summary>
    /// IID not in these sources.
    /// </summary>
    [ComImport, Guid("232C80A5-52AA-43E5-AC51-22961234F661"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IMediaItemTimingReceiver
    {
    }

    /// <summary>
    /// Same IID and member as the embedded copy in 069.
    /// </summary>
    [ComImport, Guid("41E4D918-8F9E-4759-8546-6F85DFDFDBDE"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITime64
    {
        [DispId(1)]
        DateTime UTC { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    /// <summary>
    /// The members of PlaybackControllerClass. IID not in these sources.
    /// </summary>
    [ComImport, Guid("B18FE583-6CA4-4199-A9E7-CCA99A89EC23"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IPlaybackController
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Play([In] int Rate);

        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void Seek([In, MarshalAs(UnmanagedType.Interface)] Time64 pSeekTime);

        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void SeekIFrame([In, MarshalAs(UnmanagedType.Interface)] Time64 pSeekTime);

        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void Step([In, MarshalAs(UnmanagedType.Interface)] DataStream pDataStream, [In] int Frames);

        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Time64 GetCurrentDisplayTime();
    }

    /// <summary>
    /// The members of SearchSessionClass. IID not in these sources.
    /// </summary>
    [ComImport, Guid("0B30CBE5-A581-4F18-846A-7F4C3F5614AA"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ISearchSession
    {
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void AddEventFilter([In] EventTypeEnum EventType);

        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void AddIdentifierFilter([In] int TrackID);

        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearEventFilter();

        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearIdentifierFilter();

        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void Start([In] int Timeout = 0);

        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void Stop();
    }

    /// <summary>
    /// The members of RelayClass. IID not in these sources.
    /// </summary>
    [ComImport, Guid("ADF07C8C-56F3-491C-B4FC-FA93EB52569B"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IRelay
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        bool GetState();

        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void SetState([In] bool State);
    }

    /// <summary>
    /// IID not in these sources.
    /// </summary>
    [ComImport, Guid("735DEE33-C6E0-4E6A-BF84-4B61612534D7"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IRelays : IEnumerable
    {
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// The members of NameValuePairsClass. IID not in these sources.
    /// </summary>
    [ComImport, Guid("4C281F4B-79BC-474D-82C2-BF33323E4F7D"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface INameValuePairs : IEnumerable
    {
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void AddItem([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.NameValuePair pNameValuePair);
    }

    // Source (event) dispinterfaces. The device finder, the device connector and the device proxy
    // report through theirs; the other ones carry no event that a caller here subscribes to.

    [ComVisible(false)]
    public delegate void _IDeviceFinderEvents_DeviceDetectedEventHandler([In, MarshalAs(UnmanagedType.Interface)] DeviceInfo pDeviceInfo);

    /// <summary>
    /// IID not in these sources.
    /// </summary>
    [ComImport, Guid("309E11CC-35E1-496F-8838-E539A4184C4B"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IDeviceFinderEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceDetected([In, MarshalAs(UnmanagedType.Interface)] DeviceInfo pDeviceInfo);
    }

    [ComEventInterface(typeof(_IDeviceFinderEvents), typeof(_IDeviceFinderEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IDeviceFinderEvents_Event
    {
        event _IDeviceFinderEvents_DeviceDetectedEventHandler DeviceDetected;
    }

    [ComVisible(false)]
    public delegate void _IDeviceConnectorEvents_ConnectResultEventHandler([In] ConnectResultEnum ConnectResult, [In, MarshalAs(UnmanagedType.BStr)] string URL, [In, MarshalAs(UnmanagedType.Interface)] DeviceProxy pDeviceProxy);

    /// <summary>
    /// IID not in these sources.
    /// </summary>
    [ComImport, Guid("A48FF692-B1AE-4257-BA58-0CCC323DB1A8"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IDeviceConnectorEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void ConnectResult([In] ConnectResultEnum ConnectResult, [In, MarshalAs(UnmanagedType.BStr)] string URL, [In, MarshalAs(UnmanagedType.Interface)] DeviceProxy pDeviceProxy);
    }

    [ComEventInterface(typeof(_IDeviceConnectorEvents), typeof(_IDeviceConnectorEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IDeviceConnectorEvents_Event
    {
        event _IDeviceConnectorEvents_ConnectResultEventHandler ConnectResult;
    }

    [ComVisible(false)]
    public delegate void _IDeviceProxyEvents_ConnectionStateChangedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pEventSource, [In] ConnectResultEnum State);

    /// <summary>
    /// Reports later changes of a connected device's state (for example creConnectionLost). IID not
    /// in these sources.
    /// </summary>
    [ComImport, Guid("614B0EBD-0640-4FD4-A0B2-F65A879B729E"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IDeviceProxyEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void ConnectionStateChanged([In, MarshalAs(UnmanagedType.IDispatch)] object pEventSource, [In] ConnectResultEnum State);
    }

    [ComEventInterface(typeof(_IDeviceProxyEvents), typeof(_IDeviceProxyEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IDeviceProxyEvents_Event
    {
        event _IDeviceProxyEvents_ConnectionStateChangedEventHandler ConnectionStateChanged;
    }

    [ComImport, Guid("03E3755F-7716-4D7A-91BE-877D665EF31F"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IPlaybackControllerEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IPlaybackControllerEvents_Event
    {
    }

    [ComImport, Guid("EEBF961D-065E-4BB3-A787-B57CE25D5D14"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ITimelineEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _ITimelineEvents_Event
    {
    }

    [ComImport, Guid("0BFF8595-A653-4AC4-8275-D01A58FFE81B"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISearchSessionEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _ISearchSessionEvents_Event
    {
    }

    [ComImport, Guid("3DE043E9-8041-40E3-BBD3-3FDB36BA9823"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IAlarmInputEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IAlarmInputEvents_Event
    {
    }

    [ComImport, Guid("2E2935B1-963E-4609-9867-F898E13EB296"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IAlarmInputsEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IAlarmInputsEvents_Event
    {
    }

    [ComImport, Guid("46FA51FA-4278-499C-A89F-770731B25469"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IAudioInputsEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IAudioInputsEvents_Event
    {
    }

    [ComImport, Guid("B5275564-B76A-43A9-A905-F00B36A18BD0"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IAudioOutputEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IAudioOutputEvents_Event
    {
    }

    [ComImport, Guid("E94599AB-D505-4E5A-BC6D-6CDA07898CDB"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IAudioOutputsEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IAudioOutputsEvents_Event
    {
    }

    [ComImport, Guid("EAB43A4D-0685-48C3-BB2C-97352CBF7F12"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IAuxCommandsEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IAuxCommandsEvents_Event
    {
    }

    [ComImport, Guid("3C16DABE-6BD8-456B-A172-05B7C49EDBA8"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IRelayEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IRelayEvents_Event
    {
    }

    [ComImport, Guid("67EEA1CB-E035-4F18-BA23-8C4C0371D807"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IRelaysEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IRelaysEvents_Event
    {
    }

    [ComImport, Guid("9A6F0080-8407-466B-8D71-FE47548498D3"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _INameValuePairsEvents
    {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _INameValuePairsEvents_Event
    {
    }
}
