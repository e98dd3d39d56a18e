/*
 * Declares the managed side of a COM component's automation interfaces so .NET code can call its
 * live-video objects and receive their events. Each underscore-prefixed interface is a
 * dispatch-only event source: the component calls its methods through IDispatch::Invoke by DispId.
 * Each is paired with a ComVisible(false) delegate whose parameter list copies that method, so
 * managed handlers can be typed against it. Enums cross the boundary as plain integers, so the
 * component sees their numeric values, not their names. The Class types are ComImport coclasses
 * whose extern members have no managed body; the runtime forwards each call to the underlying COM
 * object, and the collection classes expose the standard DISPID_NEWENUM member so foreach works.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    using System.Runtime.InteropServices;

    // Event interface _ISearchSessionEvents
    // This event signals the arrival of a search result.

    [ComVisible(false)]
    public delegate void _ISearchSessionEvents_VcaConfigResultAvailableEventHandler([In] Ixdalin.VideoSDK.MediaDatabase.SearchTypeEnum Type, [In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.GCALib.IVcaConfigSearchResult pResult, [In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.MediaDatabase.SearchSession pSearchSession);

    /// <summary>
    /// Not exposed to COM; its parameters mirror StateChanged below one for one, so the two must be
    /// changed together.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVcaConfigEvents_StateChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VcaConfig EventSource, [In] Ixdalin.VideoSDK.Live.VcaConfigStates State);

    /// <summary>
    /// Dispatch-only event interface: the Guid identifies this outgoing interface when a listener
    /// connects, so it must match the component's type library exactly.
    /// </summary>
    [ComImport, Guid("2C6C39DC-5845-48DC-84BD-1D0D12E6D3F1"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface _IVcaConfigEvents
    {
        /// <summary>
        /// The number, not the method name, selects this member when Invoke arrives, so renaming is
        /// harmless but renumbering breaks delivery.
        /// </summary>
        [DispId(1)]
        void StateChanged([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VcaConfig EventSource, [In] Ixdalin.VideoSDK.Live.VcaConfigStates State);
    }

    /// <summary>
    /// Signal, motion and alarm arrive together in one callback, so a handler sees all three flags
    /// as one set rather than as separate events.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVideoInputEvents_SignalStateChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VideoInput pEventSource, [In] bool SignalState, [In] bool Motion, [In] bool Alarm);

    /// <summary>
    /// A separate event interface with its own Guid, so a listener connects to it independently of
    /// the other input event interfaces.
    /// </summary>
    [ComImport, Guid("5D62F131-2E11-4B84-B528-2FEF2F05AB09"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface _IVideoInputEvents
    {
        /// <summary>
        /// Each bool is marshalled from an automation VARIANT_BOOL, where -1 means true and 0 means
        /// false.
        /// </summary>
        [DispId(1)]
        void SignalStateChanged([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VideoInput pEventSource, [In] bool SignalState, [In] bool Motion, [In] bool Alarm);
    }

    /// <summary>
    /// The enum argument arrives as its underlying integer and is cast to RecordingStateEnum for
    /// the handler.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVideoInputRecordingEvents_RecordingStateChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VideoInput pEventSource, [In] RecordingStateEnum RecordingState);

    [ComImport, Guid("70324F4D-AD20-4CBC-AF1D-342EAE206176"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface _IVideoInputRecordingEvents
    {
        /// <summary>
        /// Single notification at DispId 1; the source object is passed so one handler can serve
        /// several inputs.
        /// </summary>
        [DispId(1)]
        void RecordingStateChanged([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VideoInput pEventSource, [In] RecordingStateEnum RecordingState);
    }

    /// <summary>
    /// Mirrors VideoInputStateChanged below parameter for parameter.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVideoInputStateEvents_VideoInputStateChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VideoInput pEventSource, [In] VideoInputStateEnum VideoInputState);

    [ComImport, Guid("5A22D0FA-20C4-4371-ABB0-C82592F3950F"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface _IVideoInputStateEvents
    {
        /// <summary>
        /// VideoInputState is delivered as whatever integer the component sends, cast to
        /// VideoInputStateEnum.
        /// </summary>
        [DispId(1)]
        void VideoInputStateChanged([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VideoInput pEventSource, [In] VideoInputStateEnum VideoInputState);
    }

    /// <summary>
    /// ConfigId and DetectorsState are raw 32-bit ints; no range is enforced on the managed side.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVideoInputVCAEvents_MotionDetectorsStateChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VideoInput pEventSource, [In] int ConfigId, [In] int DetectorsState);

    [ComImport, Guid("0040A792-951D-4099-B9B2-089D8C85309F"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface _IVideoInputVCAEvents
    {
        /// <summary>
        /// Delivered at DispId 1 of its own interface, so it does not clash with the other DispId 1
        /// events.
        /// </summary>
        [DispId(1)]
        void MotionDetectorsStateChanged([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VideoInput pEventSource, [In] int ConfigId, [In] int DetectorsState);
    }

    /// <summary>
    /// The session is marshalled as a COM interface pointer and wrapped for the handler.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVideoOutputChannelEvents_ConnectionEventHandler([MarshalAs(UnmanagedType.Interface)] MediaSession pMediaSession);

    /// <summary>
    /// Status is a 16-bit short, so its values fall between -32768 and 32767.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVideoOutputChannelEvents_DisconnectionEventHandler([MarshalAs(UnmanagedType.Interface)] MediaSession pMediaSession, short Status);

    /// <summary>
    /// One event interface carries two notifications, told apart by DispId 1 for Connection and 2
    /// for Disconnection.
    /// </summary>
    [ComImport, Guid("7B329549-5423-4CEC-A043-58BBA8696F82"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface _IVideoOutputChannelEvents
    {
        [DispId(1)]
        void Connection([MarshalAs(UnmanagedType.Interface)] MediaSession pMediaSession);

        [DispId(2)]
        void Disconnection([MarshalAs(UnmanagedType.Interface)] MediaSession pMediaSession, short Status);
    }

    /// <summary>
    /// Name arrives as a BSTR and is converted to a managed string before the handler runs.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVideoOutputEvents_NameUpdatedEventHandler([MarshalAs(UnmanagedType.BStr)] string Name);

    [ComImport, Guid("3ED34221-983F-44CE-A0CE-6A0274360948"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface _IVideoOutputEvents
    {
        [DispId(1)]
        void NameUpdated([MarshalAs(UnmanagedType.BStr)] string Name);
    }

    [ComVisible(false)]
    public delegate void _IVideoOutputEvents2_DisplayConfigurationChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.DisplayConfiguration pDisplayConfiguration, [In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VideoOutput pVideoOutput);

    /// <summary>
    /// A second output event interface with its own Guid, so a listener connects to it separately
    /// from _IVideoOutputEvents.
    /// </summary>
    [ComImport, Guid("94965502-590E-43ED-BE5A-8158ED0E6498"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface _IVideoOutputEvents2
    {
        [DispId(1)]
        void DisplayConfigurationChanged([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.DisplayConfiguration pDisplayConfiguration, [In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.VideoOutput pVideoOutput);
    }
}

namespace Ixdalin.VideoSDK.Live
{
    using System.Runtime.InteropServices;

    // Enumeration AudioChannelFlags: This enumeration defines flags used to specify media stream
    // properties related to audio streams.

    public enum AudioChannelFlags
    {
        /// <summary>
        /// acfIncludeAudio and acfBackChannelAudio sit on separate bits, so OR-ing them gives 3
        /// with both set, while acfNone as 0 sets none.
        /// </summary>
        acfNone = 0,            // No special properties.
        acfIncludeAudio = 1,            // Indicates an unidirectional stream with included compressed audio data.
        acfBackChannelAudio = 2,            // Indicates a bidirectional stream with transmission support for additional compressed full-duplex audio data.
    }

    // Enumeration CommandFunctionCodeEnum: This enumeration defines possible values for an
    // auxiliary command.

    public enum CommandFunctionCodeEnum
    {
        /// <summary>
        /// These values are sent as integers, so cfcOff through cfcSet must keep 0 to 3 to mean the
        /// same thing to the component.
        /// </summary>
        cfcOff = 0,            // Off.
        cfcOn = 1,            // On.
        cfcShot = 2,            // Push control button.
        cfcSet = 3,            // Set value.
    }

    // Enumeration PTZModeEnum: This enumeration defines possible coordinate modes for the
    // camera controller.

    public enum PTZModeEnum
    {
        /// <summary>
        /// Sent as the Mode argument of CameraControllerClass.PTZ; the component receives 0 or 1.
        /// </summary>
        ptzAbsolute = 0,            // Absolute coordinate mode.
        ptzNormalized = 1,            // Normalized coordinate mode.
    }

    /// <summary>
    /// Creatable coclass (FCanCreate). ClassInterfaceType.None generates no class interface, so
    /// members are reached only through the implemented interfaces, and ComSourceInterfaces names
    /// _IAlarmInputsEvents as the events it raises.
    /// </summary>
    [ComImport, Guid("BD785730-0D6E-4DA0-826E-0115903B3792"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(Ixdalin.VideoSDK.GCALib._IAlarmInputsEvents))]

    public class AlarmInputsClass : Ixdalin.VideoSDK.GCALib.IAlarmInputs, Ixdalin.VideoSDK.Live.AlarmInputs, Ixdalin.VideoSDK.GCALib._IAlarmInputsEvents_Event, System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM; the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator so foreach can walk the collection, and FRestricted hides
        /// the member from scripting clients.
        /// </summary>
        [DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Creatable coclass with no event source listed, so it raises no events to managed listeners.
    /// </summary>
    [ComImport, Guid("B5B017A0-B0EB-4777-B074-80C20409EDE5"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]

    public class BasicLatencyStatisticsEstimatorClass : Ixdalin.VideoSDK.GCALib.IBasicLatencyStatisticsEstimator, Ixdalin.VideoSDK.Live.BasicLatencyStatisticsEstimator
    {
        /// <summary>
        /// Takes no arguments and returns the statistics as an interface pointer wrapped in a
        /// runtime callable wrapper.
        /// </summary>
        [DispId(1)][return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Ixdalin.VideoSDK.GCALib.ILatencyStatistics LatencyStatistics();
    }

    /// <summary>
    /// Lacks FCanCreate, so the type library marks this coclass noncreatable.
    /// </summary>
    [ComImport, Guid("350CA4CA-177B-4F67-8D2D-CFBEE21B0F37"), ClassInterface(ClassInterfaceType.None)]

    public class CameraControllerClass : Ixdalin.VideoSDK.GCALib.ICameraController, Ixdalin.VideoSDK.Live.CameraController
    {
        /// <summary>
        /// Speed is a plain signed int; no range or sign rule is enforced on the managed side.
        /// </summary>
        [DispId(1)]
        public virtual extern void Iris([In] int Speed);

        [DispId(2)]
        public virtual extern void Focus([In] int Speed);

        /// <summary>
        /// The three speeds are passed unchanged, and Mode goes as its integer, 0 or 1.
        /// </summary>
        [DispId(3)]
        public virtual extern void PTZ([In] int PanSpeed, [In] int TiltSpeed, [In] int ZoomSpeed, [In] PTZModeEnum Mode);

        /// <summary>
        /// The preset number is passed through unchanged; no bounds are checked here.
        /// </summary>
        [DispId(4)]
        public virtual extern void GotoPreset([In] int Preset);

        [DispId(5)]
        public virtual extern void SetPreset([In] int Preset);

        /// <summary>
        /// DispIds jump from 5 to 9, 15 and 16; dispatch uses these numbers, so they must stay as
        /// the type library defines them. Both strings are marshalled as BSTRs.
        /// </summary>
        [DispId(9)]
        public virtual extern void SetController([In, MarshalAs(UnmanagedType.BStr)] string ModelName, [In, MarshalAs(UnmanagedType.BStr)] string XmlConfig, [In] int ComPortNumber);

        /// <summary>
        /// Data goes as a SAFEARRAY of VT_UI1 bytes, and DataLength is a separate argument not
        /// derived from Data.Length here.
        /// </summary>
        [DispId(15)]
        public virtual extern void SendData([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_UI1)] byte[] Data, [In] int DataLength);

        /// <summary>
        /// Like SendData, but pData is by ref, so the SAFEARRAY is marshalled in and back out, and
        /// the caller's array reference may be replaced after the call.
        /// </summary>
        [DispId(16)]
        public virtual extern void SendData2([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_UI1)] ref byte[] pData, [In] int DataLength);
    }

    /// <summary>
    /// Noncreatable coclass that raises _IAudioOutputEvents.
    /// </summary>
    [ComImport, Guid("F5D7CF70-21FA-4447-AB39-CE9D4771DDD0"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(Ixdalin.VideoSDK.GCALib._IAudioOutputEvents))]

    public class AudioOutputClass : Ixdalin.VideoSDK.GCALib.IAudioOutput, Ixdalin.VideoSDK.Live.AudioOutput, Ixdalin.VideoSDK.GCALib._IAudioOutputEvents_Event
    {
        /// <summary>
        /// pStream is marshalled as a bare IUnknown pointer, so any COM object, or a managed object
        /// through its COM-callable wrapper, can be passed.
        /// </summary>
        [DispId(1)]
        public virtual extern void SetStream([In, MarshalAs(UnmanagedType.IUnknown)] object pStream);
    }

    [ComImport, Guid("ABAD5AB8-62DA-4640-B1CA-CD12C1046DF3"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(Ixdalin.VideoSDK.GCALib._IAlarmInputEvents))]

    public class AlarmInputClass : Ixdalin.VideoSDK.GCALib.IAlarmInput, Ixdalin.VideoSDK.Live.AlarmInput, Ixdalin.VideoSDK.GCALib._IAlarmInputEvents_Event
    {
        /// <summary>
        /// DispId 1 reads and DispId 4 writes; RelayClass uses 1 and 2 for the same names, because
        /// each DispId is looked up within its own interface.
        /// </summary>
        [DispId(1)]
        public virtual extern bool GetState();

        [DispId(4)]
        public virtual extern void SetState([In] bool State);
    }

    /// <summary>
    /// Same shape as AlarmInputsClass: creatable, enumerable through DISPID_NEWENUM, with its own
    /// event source.
    /// </summary>
    [ComImport, Guid("35BA097C-4828-42C2-B21B-1B87DDFC9E12"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(Ixdalin.VideoSDK.GCALib._IAudioOutputsEvents))]

    public class AudioOutputsClass : Ixdalin.VideoSDK.GCALib.IAudioOutputs, Ixdalin.VideoSDK.Live.AudioOutputs, Ixdalin.VideoSDK.GCALib._IAudioOutputsEvents_Event, System.Collections.IEnumerable
    {
        /// <summary>
        /// Converts the component's IEnumVARIANT into an IEnumerator on each call.
        /// </summary>
        [DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Creatable collection of audio inputs, enumerable like the other collection coclasses.
    /// </summary>
    [ComImport, Guid("D89E2C91-505F-426A-98AC-838B7733641B"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(Ixdalin.VideoSDK.GCALib._IAudioInputsEvents))]

    public class AudioInputsClass : Ixdalin.VideoSDK.GCALib.IAudioInputs, Ixdalin.VideoSDK.Live.AudioInputs, Ixdalin.VideoSDK.GCALib._IAudioInputsEvents_Event, System.Collections.IEnumerable
    {
        [DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Noncreatable coclass with no event source.
    /// </summary>
    [ComImport, Guid("8FF6D458-4A72-46D3-82EF-45C398DA9347"), ClassInterface(ClassInterfaceType.None)]

    public class AuxCommandClass : Ixdalin.VideoSDK.GCALib.IAuxCommand, Ixdalin.VideoSDK.Live.AuxCommand
    {
        /// <summary>
        /// OnOffFlag is a single bool; CommandFunctionCodeEnum values are not taken by this call.
        /// </summary>
        [DispId(3)]
        public virtual extern void Activate([In] bool OnOffFlag);
    }

    /// <summary>
    /// Creatable, enumerable collection of aux commands with its own event source.
    /// </summary>
    [ComImport, Guid("3D01F0BD-6D57-4521-B14D-C7F4378F00E1"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(Ixdalin.VideoSDK.GCALib._IAuxCommandsEvents))]

    public class AuxCommandsClass : Ixdalin.VideoSDK.GCALib.IAuxCommands, Ixdalin.VideoSDK.Live.AuxCommands, Ixdalin.VideoSDK.GCALib._IAuxCommandsEvents_Event, System.Collections.IEnumerable
    {
        [DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Noncreatable relay coclass that raises _IRelayEvents.
    /// </summary>
    [ComImport, Guid("B6D000A3-0B42-44A3-BFC2-120CBA4FC0F2"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(Ixdalin.VideoSDK.GCALib._IRelayEvents))]

    public class RelayClass : Ixdalin.VideoSDK.GCALib.IRelay, Ixdalin.VideoSDK.Live.Relay, Ixdalin.VideoSDK.GCALib._IRelayEvents_Event
    {
        [DispId(1)]
        public virtual extern bool GetState();

        /// <summary>
        /// SetState at DispId 2 takes the new state as a VARIANT_BOOL.
        /// </summary>
        [DispId(2)]
        public virtual extern void SetState([In] bool State);
    }

    /// <summary>
    /// Creatable, enumerable relay collection.
    /// </summary>
    [ComImport, Guid("BCF775B2-AB9F-47B7-AB5B-2F1F54CF7AA6"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(Ixdalin.VideoSDK.GCALib._IRelaysEvents))]

    public class RelaysClass : Ixdalin.VideoSDK.GCALib.IRelays, Ixdalin.VideoSDK.Live.Relays, Ixdalin.VideoSDK.GCALib._IRelaysEvents_Event, System.Collections.IEnumerable
    {
        [DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Creatable collection of name-value pairs that, unlike the other collections shown, also
    /// exposes an adding member.
    /// </summary>
    [ComImport, Guid("D02CD832-4263-4968-9A78-EFB32DDC78A5"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(Ixdalin.VideoSDK.GCALib._INameValuePairsEvents))]

    public class NameValuePairsClass : Ixdalin.VideoSDK.GCALib.INameValuePairs, Ixdalin.VideoSDK.Live.NameValuePairs, Ixdalin.VideoSDK.GCALib._INameValuePairsEvents_Event, System.Collections.IEnumerable
    {
        [DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// AddItem takes an existing NameValuePair interface pointer; no null or duplicate check is
        /// made on the managed side.
        /// </summary>
        [DispId(2)]
        public virtual extern void AddItem([In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Live.NameValuePair pNameValuePair);
    }
}
