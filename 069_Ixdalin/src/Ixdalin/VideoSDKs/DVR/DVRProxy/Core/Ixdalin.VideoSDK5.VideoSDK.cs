/*
 * Declares the COM interfaces and enums through which managed code drives a DVR proxy object; no
 * member here has a body, so every call is forwarded to the COM object behind it.
 * IDVRProxyFactory.CreateDVRProxy turns a URI and two IUserCredentials objects into an IDVRProxy.
 * The proxy exposes an IConnection, an ISystemInfo and an array of ISubDevice, and each
 * sub-device's IServiceFactory hands out further interfaces by interface ID. IAudioInput adds an
 * ILiveStream that delivers IItem arrays to a registered ILiveStreamEventSink, and the other sink
 * interfaces are the callbacks for connection, configuration and status changes. GUIDs, member
 * order, DispIds and enum values must stay exactly as declared, because type equivalence and
 * native call dispatch both depend on them.
 */
namespace Ixdalin.VideoSDKs.DVR.DVRProxy.Core {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The GuidAttribute value is the interface ID the runtime asks for through QueryInterface when
    /// a COM object is cast to this type. Together with ComImport and TypeIdentifier, it also makes
    /// the runtime treat this declaration as the same type as any other equivalent one carrying the
    /// same GUID. Without an InterfaceType attribute the interface is dual, so declaration order
    /// fixes the vtable slots: inserting, removing or reordering a member sends every later call to
    /// the wrong native method.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("586B215C-7B47-4732-8121-C03E0DD53AEA")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IConnection {
        
        /// <summary>
        /// The value arrives as a BSTR, which the marshaller copies into a System.String and then
        /// frees; a null BSTR arrives as a null reference.
        /// </summary>
        System.String Uri {
            [DispId(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// No PreserveSig is set, so a failing HRESULT from Connect or Disconnect is thrown as an
        /// exception (a COMException or a mapped .NET exception) rather than returned.
        /// </summary>
        [DispId(1610743809)]
        void Connect();
        
        [DispId(1610743810)]
        void Disconnect();
        
        /// <summary>
        /// ConnectionState, TimeOfLastStateChange and IsConnected are three separate cross-COM
        /// reads, so a state change between them can leave the values read out of step with each
        /// other.
        /// </summary>
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.ConnectionState ConnectionState {
            [DispId(1610743811)]
            get;
        }
        
        /// <summary>
        /// DateTime crosses COM as an OLE Automation DATE. The result has DateTimeKind.Unspecified
        /// and is rounded to whole milliseconds, so compare it with other times only after deciding
        /// which zone it is in.
        /// </summary>
        System.DateTime TimeOfLastStateChange {
            [DispId(1610743812)]
            get;
        }
        
        /// <summary>
        /// A COM bool is marshalled as a VARIANT_BOOL and converted to a .NET Boolean on return.
        /// </summary>
        System.Boolean IsConnected {
            [DispId(1610743813)]
            get;
        }
        
        /// <summary>
        /// The managed sink is handed over as a COM interface pointer through its COM-callable
        /// wrapper. The same instance has to be passed to RemoveEventSink, because a different
        /// object yields a different pointer.
        /// </summary>
        [DispId(1610743814)]
        void AddEventSink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IConnectionEventSink pEventSink);
        
        [DispId(1610743815)]
        void RemoveEventSink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IConnectionEventSink pEventSink);
    }
    
    /// <summary>
    /// Callers implement this interface and register it through IConnection.AddEventSink. Callbacks
    /// may arrive on a thread other than the one that registered, so any state the handler shares
    /// needs its own synchronization.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("911F567F-214E-4CCE-A73B-A34BBF939315")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IConnectionEventSink {
        
        /// <summary>
        /// The sender is typed as IDVRProxy rather than IConnection, and the new state comes by
        /// value. A handler therefore has both the new state and the owning proxy without another
        /// call.
        /// </summary>
        [DispId(1)]
        void ConnectionStateChanged([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IDVRProxy sender, [System.Runtime.InteropServices.InAttribute()] Ixdalin.VideoSDKs.DVR.DVRProxy.Core.ConnectionState state);
    }
    
    /// <summary>
    /// Root object returned by IDVRProxyFactory.CreateDVRProxy; everything else on a device is
    /// reached through its three properties.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("643B3CF9-F303-4B51-8E3F-F28B23219AED")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IDVRProxy {
        
        /// <summary>
        /// The property returns a SAFEARRAY of interface pointers, and each read makes a new
        /// managed array through another COM call, so cache the array instead of indexing the
        /// property in a loop. Casting an element to IAudioInput or IAlarmInput runs
        /// QueryInterface: a direct cast throws InvalidCastException when the element does not
        /// support that interface, while "as" yields null.
        /// </summary>
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.ISubDevice[] SubDevices {
            [DispId(1610743808)]
            get;
        }
        
        /// <summary>
        /// Connection and SystemInfo are each read through a COM call that returns an interface
        /// pointer wrapped in a runtime callable wrapper.
        /// </summary>
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IConnection Connection {
            [DispId(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.ISystemInfo SystemInfo {
            [DispId(1610743810)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This sink list is separate from IConnection's: connection-state callbacks need
        /// IConnection.AddEventSink, and only configuration callbacks come through this method.
        /// </summary>
        [DispId(1610743811)]
        void AddEventSink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IDVRProxyEventSink pEventSink);
        
        [DispId(1610743812)]
        void RemoveEventSink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IDVRProxyEventSink pEventSink);
    }
    
    [System.Runtime.InteropServices.GuidAttribute("C6ED8A3D-22A4-4930-A82B-36C7B61A296D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IDVRProxyEventSink {
        
        /// <summary>
        /// The callback carries nothing but the sender, so anything that changed, such as the
        /// SubDevices array, has to be read again from the sender.
        /// </summary>
        [DispId(1)]
        void ConfigurationChanged([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IDVRProxy sender);
    }
    
    /// <summary>
    /// Unlike most interfaces here, its members use small explicit DispIds from 1 to 8. These are
    /// part of the binding contract and must not be renumbered.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("2D0F718B-99CC-4BAA-81A0-E7206D0FF2F4")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IDVRProxyFactory {
        
        /// <summary>
        /// The URI is passed as a BSTR and both credential objects as interface pointers. A null
        /// credentials reference is passed as a null pointer, and the COM object decides whether to
        /// accept it.
        /// </summary>
        [DispId(1)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IDVRProxy CreateDVRProxy([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] System.String bstrURI, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IUserCredentials pUser1, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IUserCredentials pUser2);
        
        [DispId(2)]
        void Startup();
        
        [DispId(3)]
        void Shutdown();
        
        /// <summary>
        /// Each Create method returns an interface pointer wrapped in a runtime callable wrapper.
        /// Marshal.ReleaseComObject releases it deterministically; otherwise the release waits for
        /// garbage collection.
        /// </summary>
        [DispId(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Interop.DVRProxyInterfaces.IUPnPDeviceFinder CreateDeviceFinder();
        
        [DispId(5)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Interop.DVRProxyInterfaces.IDVRSearchSession CreateSearchSession();
        
        [DispId(6)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Ixdalin.DVR.DVRProxy.IDeleteRangeAsync CreateDeleteRangeAsync();
        
        [DispId(7)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Ixdalin.DVR.DVRProxy.IProtectRangeAsync CreateProtectRangeAsync();
        
        [DispId(8)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Ixdalin.DVR.DVRProxy.IAuthentifyRangeAsync CreateAuthentifyRangeAsync();
    }
    
    /// <summary>
    /// Per-sub-device lookup of optional interfaces, keyed by interface GUID instead of by a fixed
    /// property for each capability.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("0DC7628E-D763-4ABB-97C4-8F9EBFA29580")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IServiceFactory {
        
        /// <summary>
        /// The Guid crosses COM by value as a GUID structure. typeof(SomeInterface).GUID returns
        /// the GuidAttribute value of a declared interface and can be passed here directly.
        /// </summary>
        [DispId(1610743808)]
        System.Boolean IsServiceSupported([System.Runtime.InteropServices.InAttribute()] System.Guid interfaceId);
        
        /// <summary>
        /// The result is typed object because it is marshalled as a bare IUnknown. The caller must
        /// cast it to the interface matching interfaceId; that cast runs QueryInterface and throws
        /// InvalidCastException if the object does not support it.
        /// </summary>
        [DispId(1610743809)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object GetService([System.Runtime.InteropServices.InAttribute()] System.Guid interfaceId);
    }
    
    /// <summary>
    /// Base for IAlarmInput and IAudioInput, which repeat these five members with the same DispIds,
    /// 1610743808 through 1610743812, before adding their own.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("F6DC8758-0BE7-4E77-936B-85824493BB34")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface ISubDevice {
        
        /// <summary>
        /// A Guid returned by value; each read is a separate COM call.
        /// </summary>
        System.Guid Id {
            [DispId(1610743808)]
            get;
        }
        
        System.String Name {
            [DispId(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType DeviceType {
            [DispId(1610743810)]
            get;
        }
        
        System.String Description {
            [DispId(1610743811)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Entry point for interfaces not modelled as properties here; see
        /// IServiceFactory.GetService for how results are cast.
        /// </summary>
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IServiceFactory Factory {
            [DispId(1610743812)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }

    [System.Runtime.InteropServices.GuidAttribute("AE873E14-D89D-428D-893E-678518492128")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface ISystemInfo {
        
        [DispId(1610743808)]
        void GetVersionNumber(out int major, out int minor, out int build, out int revision);
        
        /// <summary>
        /// The out parameters match the Win32 TIME_ZONE_INFORMATION fields one for one: Bias,
        /// StandardName, StandardDate, StandardBias, DaylightName, DaylightDate and DaylightBias.
        /// In that structure's convention, UTC equals local time plus Bias minutes, so a zone one
        /// hour ahead of UTC reports a bias of -60. The two names come back as BSTRs and the dates
        /// as _SYSTEMTIME structures.
        /// </summary>
        [DispId(1610743809)]
        uint GetWin32TimeZoneInformation(out int bias, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string standardName, out Interop.DVRProxyInterfaces._SYSTEMTIME standardDate, out int standardBias, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string daylightName, out Interop.DVRProxyInterfaces._SYSTEMTIME daylightDate, out int daylightBias);
        
        /// <summary>
        /// Like every DateTime crossing COM here, the result has DateTimeKind.Unspecified.
        /// ToUniversalTime on an Unspecified value assumes it is local and shifts it by the
        /// machine's offset, so use DateTime.SpecifyKind first to fix its meaning.
        /// </summary>
        [DispId(1610743810)]
        System.DateTime GetCurrentUniversalTime();
    }
    
    /// <summary>
    /// Object passed into IDVRProxyFactory.CreateDVRProxy. Its properties are read and written
    /// through COM like any other member.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("B4CDF816-4C36-4EB7-AE88-9F30AE1B3EF9")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IUserCredentials {
        
        /// <summary>
        /// The getter and setter share DispId 1 because an automation property's get and put are
        /// one member. Giving them different ids would split the property for late-bound callers.
        /// </summary>
        System.String UserName {
            [DispId(1)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [DispId(1)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Uses DispId 2 for both accessors, by the same get/put pairing rule as UserName.
        /// </summary>
        System.String Password {
            [DispId(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [DispId(2)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }
    
    /// <summary>
    /// For an enum, TypeIdentifier takes a scope GUID and the full type name instead of relying on
    /// ComImport. Values cross COM as plain integers: a relay sub-device arrives as 5, so
    /// renumbering a member silently changes what every received value means.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType")]
    [System.Runtime.InteropServices.GuidAttribute("5DB31688-8D13-44E2-8CA5-1D2674BF7317")]
    public enum SubDeviceType {
        
        SubDeviceType_VideoInput = 0,
        
        SubDeviceType_VideoOutput = 1,
        
        SubDeviceType_AudioInput = 2,
        
        SubDeviceType_AudioOutput = 3,
        
        SubDeviceType_AlarmInput = 4,
        
        SubDeviceType_Relay = 5,
    }
}

namespace Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// A value outside 0 to 5 can still be received and stored in this enum. Enum.IsDefined then
    /// returns false, and ToString yields the bare number.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioComprType")]
    [System.Runtime.InteropServices.GuidAttribute("A9CFBD42-DB1B-487E-94ED-B53983BCDD99")]
    public enum AudioComprType {
        
        AudioComprType_AudUncompr = 0,
        
        AudioComprType_G726_PC = 1,
        
        AudioComprType_G726_Grabber = 2,
        
        AudioComprType_G711a = 3,
        
        AudioComprType_G711u = 4,
        
        /// <summary>
        /// Unlike its siblings, this member has no AudioComprType_ prefix, so code that filters
        /// member names by prefix misses it.
        /// </summary>
        MPEG2 = 5,
    }
    
    /// <summary>
    /// Received values are not range-checked; anything other than 0, 1 or 2 passes through as an
    /// undefined enum value.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioSampleType")]
    [System.Runtime.InteropServices.GuidAttribute("5FFDA715-4931-4EE9-A32B-087BA953E18B")]
    public enum AudioSampleType {
        
        AudioSampleType_K8b16m = 0,
        
        AudioSampleType_K16b16m = 1,
        
        AudioSampleType_K8b8m = 2,
    }
    
    /// <summary>
    /// Extends IItem, but as a ComImport interface its vtable holds only the members it declares
    /// itself. It therefore repeats the three IItem members first, in the same order and with the
    /// same DispIds. Its own members then resume at 1610743812, so 1610743811 is unused here, and
    /// those ids must stay as declared.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("7D2A576E-0C8A-4982-9A16-964E17470D1C")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IAppDataItem : Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IItem {
        
        System.DateTime timestamp {
            [DispId(1610743808)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.ItemType ItemType {
            [DispId(1610743809)]
            get;
        }
        
        System.Boolean IsKeyItem {
            [DispId(1610743810)]
            get;
        }
        
        /// <summary>
        /// An unsigned 32-bit value; converting it to int with a checked cast throws
        /// OverflowException above 2147483647.
        /// </summary>
        uint DeviceId {
            [DispId(1610743812)]
            get;
        }
        
        System.String RecordName {
            [DispId(1610743813)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// StartTimeOfAlarm and EndTimeOfAlarm arrive as OLE DATE values with
        /// DateTimeKind.Unspecified, and nothing on the managed side checks that the start comes
        /// before the end.
        /// </summary>
        System.DateTime StartTimeOfAlarm {
            [DispId(1610743814)]
            get;
        }
        
        System.DateTime EndTimeOfAlarm {
            [DispId(1610743815)]
            get;
        }
        
        /// <summary>
        /// Marshalled as a SAFEARRAY of VARIANTs. Each element becomes the boxed .NET value of its
        /// variant type: for example, VT_I4 gives an int and VT_BSTR a string, VT_EMPTY becomes
        /// null and VT_NULL becomes DBNull.Value.
        /// </summary>
        System.Object[] Fields {
            [DispId(1610743816)]
            get;
        }
    }
    
    /// <summary>
    /// Same layout rule as IAppDataItem: the IItem members come first, then the audio members
    /// starting at DispId 1610743812.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("D8C32195-57C2-4D82-8CB7-E384573DF445")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IAudioItem : Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IItem {
        
        System.DateTime timestamp {
            [DispId(1610743808)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.ItemType ItemType {
            [DispId(1610743809)]
            get;
        }
        
        System.Boolean IsKeyItem {
            [DispId(1610743810)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioComprType ComprType {
            [DispId(1610743812)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioSampleType SampleType {
            [DispId(1610743813)]
            get;
        }
        
        /// <summary>
        /// The SAFEARRAY of bytes is copied into a new managed array on every read; a null
        /// SAFEARRAY arrives as null.
        /// </summary>
        System.Byte[] AudioData {
            [DispId(1610743814)]
            get;
        }
    }
    
    /// <summary>
    /// Image variant of IItem, using the same redeclare-then-extend layout as the other item
    /// interfaces.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("DB426AE4-43DF-4927-A637-4B9EDB57E65A")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IImageItem : Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IItem {
        
        System.DateTime timestamp {
            [DispId(1610743808)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.ItemType ItemType {
            [DispId(1610743809)]
            get;
        }
        
        System.Boolean IsKeyItem {
            [DispId(1610743810)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType ComprType {
            [DispId(1610743812)]
            get;
        }
        
        /// <summary>
        /// Signed 32-bit value returned as is, with no range check on the managed side.
        /// </summary>
        int FrameNumber {
            [DispId(1610743813)]
            get;
        }
        
        /// <summary>
        /// Another full SAFEARRAY copy per read, so reading the property more than once per item
        /// costs another transfer each time.
        /// </summary>
        System.Byte[] ImageData {
            [DispId(1610743814)]
            get;
        }
        
        /// <summary>
        /// Returned as an interface pointer; a null pointer arrives as a null reference, so check
        /// it before reading MotionType.
        /// </summary>
        Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IMotionInfo MotionInfo {
            [DispId(1610743815)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Common base of the item interfaces. ILiveStreamEventSink.NewItemsArrived delivers items
    /// typed only as IItem, so reaching audio or image data needs a cast to the derived interface,
    /// which runs QueryInterface and throws InvalidCastException if the object does not support it.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("7BB51921-14B1-43BC-A940-64CDE3552777")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IItem {
        
        System.DateTime timestamp {
            [DispId(1610743808)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.ItemType ItemType {
            [DispId(1610743809)]
            get;
        }
        
        System.Boolean IsKeyItem {
            [DispId(1610743810)]
            get;
        }
    }
    
    /// <summary>
    /// MotionType has DispId 0, the automation default member, and DefaultMemberAttribute names the
    /// same member. Late-bound access to the object's default value therefore reads MotionType.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("66B67A09-8E0A-44F3-B196-1193BC6E1B2C")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Reflection.DefaultMemberAttribute("MotionType")]
    public interface IMotionInfo {
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.MotionInfoType MotionType {
            [DispId(0)]
            get;
        }
        
        int DimX {
            [DispId(1)]
            get;
        }
        
        int DimY {
            [DispId(2)]
            get;
        }
        
        /// <summary>
        /// Copied from a SAFEARRAY of bytes on each read; nothing here checks its length against
        /// DimX or DimY.
        /// </summary>
        System.Byte[] MotionData {
            [DispId(3)]
            get;
        }
    }
    
    /// <summary>
    /// The integers 0 to 3 are the wire values; any other number received still converts into this
    /// enum as an undefined value.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.ItemType")]
    [System.Runtime.InteropServices.GuidAttribute("8B51B7F4-7D52-4E25-A0E2-02BF0F98D596")]
    public enum ItemType {
        
        ItemType_Image = 0,
        
        ItemType_Audio = 1,
        
        ItemType_Event = 2,
        
        ItemType_AppData = 3,
    }
    
    /// <summary>
    /// default(MotionInfoType) is MotionInfoType_None, so an uninitialized field of this type reads
    /// as None.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.MotionInfoType")]
    [System.Runtime.InteropServices.GuidAttribute("F802020D-0D07-4953-BB17-F14F98D162BF")]
    public enum MotionInfoType {
        
        MotionInfoType_None = 0,
        
        MotionInfoType_ChangedCells = 1,
        
        MotionInfoType_IVND = 2,
    }
    
    /// <summary>
    /// Values 0 to 6 cross COM unchanged; keep the numbering, including gaps in meaning, exactly as
    /// declared.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType")]
    [System.Runtime.InteropServices.GuidAttribute("312B143B-06D6-4262-9B93-28DA812828C7")]
    public enum VideoComprType {
        
        VideoComprType_Raw = 0,
        
        VideoComprType_Jpeg = 1,
        
        VideoComprType_Mpeg4 = 2,
        
        VideoComprType_Mpeg4VCS = 3,
        
        VideoComprType_Bmp = 4,
        
        VideoComprType_TamperRef_v10 = 5,
        
        VideoComprType_H264 = 6,
    }
}

namespace Ixdalin.VideoSDKs.DVR.DVRProxy.Live {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// None (0) is distinct from Off (2). Because default(AlarmInputStatus) is None, an
    /// uninitialized field reads as None rather than Off.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AlarmInputStatus")]
    [System.Runtime.InteropServices.GuidAttribute("753BF71D-F393-42D1-9030-4AE99088498C")]
    public enum AlarmInputStatus {
        
        AlarmInputStatus_None = 0,
        
        AlarmInputStatus_On = 1,
        
        AlarmInputStatus_Off = 2,
    }

    /// <summary>
    /// Only two values are defined; anything else received is kept as an undefined enum value.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AudioInputStatus")]
    [System.Runtime.InteropServices.GuidAttribute("8A43D41E-E778-41BB-ACA6-A7F6957462B0")]
    public enum AudioInputStatus {
        
        AudioInputStatus_None = 0,
        
        AudioInputStatus_OK = 1,
    }

    /// <summary>
    /// Repeats the five ISubDevice members first, in the same order and with the same DispIds,
    /// because a ComImport interface's vtable contains only the members it declares. Without them,
    /// status and timestamp would fall into the base slots and call the wrong methods. The repeated
    /// members hide the inherited ones.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("F03BDA87-7E25-4D16-A589-D3CF212985F5")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IAlarmInput : Ixdalin.VideoSDKs.DVR.DVRProxy.Core.ISubDevice {
        
        System.Guid Id {
            [DispId(1610743808)]
            get;
        }
        
        System.String Name {
            [DispId(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType DeviceType {
            [DispId(1610743810)]
            get;
        }
        
        System.String Description {
            [DispId(1610743811)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IServiceFactory Factory {
            [DispId(1610743812)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// status and timestamp are two separate COM reads, so a change between them can pair a
        /// status with a timestamp from another moment.
        /// </summary>
        Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AlarmInputStatus status {
            [DispId(1610743813)]
            get;
        }
        
        System.DateTime timestamp {
            [DispId(1610743814)]
            get;
        }
        
        /// <summary>
        /// Registers an IAlarmInputEventSink; as with the other AddEventSink methods, pass the same
        /// instance to RemoveEventSink.
        /// </summary>
        [DispId(1610743815)]
        void AddEventSink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IAlarmInputEventSink pEventSink);
        
        [DispId(1610743816)]
        void RemoveEventSink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IAlarmInputEventSink pEventSink);
    }
    
    [System.Runtime.InteropServices.GuidAttribute("3EF9F9C4-350C-4423-A40A-590FAA4681D2")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IAlarmInputEventSink {
        
        /// <summary>
        /// The new value comes as an argument, so the handler does not need to read status again to
        /// learn it.
        /// </summary>
        [DispId(1)]
        void StatusChanged([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IAlarmInput sender, [System.Runtime.InteropServices.InAttribute()] Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AlarmInputStatus newVal);
    }
    
    /// <summary>
    /// Same redeclaration layout as IAlarmInput, with LiveStream added before the sink methods at
    /// DispId 1610743815.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("D184A1FA-62AD-48E8-AE84-A849AB6771CB")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IAudioInput : Ixdalin.VideoSDKs.DVR.DVRProxy.Core.ISubDevice {
        
        System.Guid Id {
            [DispId(1610743808)]
            get;
        }
        
        System.String Name {
            [DispId(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType DeviceType {
            [DispId(1610743810)]
            get;
        }
        
        System.String Description {
            [DispId(1610743811)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IServiceFactory Factory {
            [DispId(1610743812)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AudioInputStatus status {
            [DispId(1610743813)]
            get;
        }
        
        System.DateTime timestamp {
            [DispId(1610743814)]
            get;
        }
        
        /// <summary>
        /// Returns the stream object whose Subscribe and KeyItemsOnly properties are set, and whose
        /// event sink is added, through the ILiveStream interface.
        /// </summary>
        Ixdalin.VideoSDKs.DVR.DVRProxy.Live.ILiveStream LiveStream {
            [DispId(1610743815)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [DispId(1610743816)]
        void AddEventSink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IAudioInputEventSink pEventSink);
        
        [DispId(1610743817)]
        void RemoveEventSink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IAudioInputEventSink pEventSink);
    }

    [System.Runtime.InteropServices.GuidAttribute("A3BA845A-513C-40C8-B34D-3E81DAF05791")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IAudioInputEventSink {
        
        /// <summary>
        /// Mirrors IAlarmInputEventSink.StatusChanged, with the audio status enum as the new value.
        /// </summary>
        [DispId(1)]
        void StatusChanged([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IAudioInput sender, [System.Runtime.InteropServices.InAttribute()] Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AudioInputStatus newVal);
    }
    
    /// <summary>
    /// Subscribe and KeyItemsOnly are read-write automation properties: each getter and setter
    /// share a DispId, and every set is a COM call into the stream object.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("7200A601-4089-4552-8FDD-36A676265E4E")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface ILiveStream {
        
        System.Boolean Subscribe {
            [DispId(1610743808)]
            get;
            // The setter's InAttribute on the implicit value parameter marks it as input only,
            // matching the put half of the automation property.
            [DispId(1610743808)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        System.Boolean KeyItemsOnly {
            [DispId(1610743809)]
            get;
            [DispId(1610743809)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Items are delivered only to sinks added here; the sink lists of IAudioInput and
        /// IConnection are separate.
        /// </summary>
        [DispId(1610743810)]
        void AddEventSink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Live.ILiveStreamEventSink pEventSink);
        
        [DispId(1610743811)]
        void RemoveEventSink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Live.ILiveStreamEventSink pEventSink);
    }
    
    [System.Runtime.InteropServices.GuidAttribute("596CBDB6-BFFE-42B6-A7BE-CD06EEAEF128")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface ILiveStreamEventSink {
        
        /// <summary>
        /// Unlike the other sinks, which use DispId(1), this callback uses 1610743808, and that id
        /// must be kept. The items array arrives as a SAFEARRAY of interface pointers; cast each
        /// element to a derived item interface to reach its data.
        /// </summary>
        [DispId(1610743808)]
        void NewItemsArrived([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Ixdalin.VideoSDKs.DVR.DVRProxy.Live.ILiveStream sender, [System.Runtime.InteropServices.InAttribute()] Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IItem[] items);
    }

    [System.Runtime.InteropServices.GuidAttribute("C54D95EC-04EE-40FB-A529-D88A39215097")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IPTZControl {
        
        /// <summary>
        /// Prepositions and Commands are each returned as a SAFEARRAY of BSTRs, copied into a new
        /// string array on every read.
        /// </summary>
        System.String[] Prepositions {
            [DispId(1610743808)]
            get;
        }
        
        System.String[] Commands {
            [DispId(1610743809)]
            get;
        }
        
        /// <summary>
        /// SendCommand and MoveToPreposition pass their string argument as a BSTR without any check
        /// on the managed side.
        /// </summary>
        [DispId(1610743810)]
        void SendCommand([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string command);
        
        [DispId(1610743811)]
        void MoveToPreposition([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string preposition);
        
        /// <summary>
        /// All speed arguments in Move, Iris, Focus and Zoom are signed ints passed unchanged; no
        /// range check is done on the managed side.
        /// </summary>
        [DispId(1610743812)]
        void Move([System.Runtime.InteropServices.InAttribute()] int PanSpeed, [System.Runtime.InteropServices.InAttribute()] int TiltSpeed);
        
        [DispId(1610743813)]
        void Iris([System.Runtime.InteropServices.InAttribute()] int IrisSpeed);
        
        [DispId(1610743814)]
        void Focus([System.Runtime.InteropServices.InAttribute()] int FocusSpeed);
        
        [DispId(1610743815)]
        void Zoom([System.Runtime.InteropServices.InAttribute()] int ZoomSpeed);
    }
}
