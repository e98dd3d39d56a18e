/*
 * Declares the managed view of a COM component: classes whose extern members the runtime forwards
 * to a native object, dual interfaces for alarms, audio, auxiliary commands, certificates and
 * latency statistics, and the enums their members pass and return. The types link up through
 * return values. Creating DeviceConnectorClass and calling Connect yields a DeviceProxy, and that
 * proxy hands out further interfaces by UUID string through GetInterface. Events on the classes
 * reach subscribers through the COM connection-point interfaces named in ComSourceInterfaces. No
 * member here has a managed body, so all behaviour lives in the native component.
 */
namespace Ixdalin.VideoSDK {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Using new on this ComImport class makes the runtime create the COM object registered under
    /// the Guid above and wrap it. FCanCreate marks it creatable in the type library, and
    /// ClassInterfaceType.None means no extra class interface is generated.
    /// </summary>
    [ComImport()]
    [Guid("DCDBC283-F9D3-41D4-AE44-44097E7465C5")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VcaConfigDataClass : Ixdalin.VideoSDK.GCALib.IVcaConfigData, VcaConfigData {
        
        /// <summary>
        /// Both the argument and the result marshal as a COM SAFEARRAY of unsigned bytes (VT_UI1),
        /// converted to and from a managed byte[] at the call boundary.
        /// </summary>
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_UI1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern byte[] NextTag([In()] [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_UI1)] byte[] Current);
        
        /// <summary>
        /// Returns another VcaConfigData from the native side, marshaled as a COM interface
        /// pointer.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern VcaConfigData Clone();
    }
    
    /// <summary>
    /// Values follow the HRESULT convention: zero is success, and a negative value has the severity
    /// bit set, which marks failure.
    /// </summary>
    public enum VideoSdkHresultEnum {
        
        hrSuccess = 0,
        
        /// <summary>
        /// As an unsigned 32-bit value, -2147221503 is 0x80040001. The later members in this block
        /// step by one up to 0x8004000B.
        /// </summary>
        hrFailedToReachHost = unchecked((int)(-2147221503)),
        
        hrConnectionAlreadyPending = unchecked((int)(-2147221502)),
        
        hrIncompatibleDevice = unchecked((int)(-2147221501)),
        
        hrTimeout = unchecked((int)(-2147221500)),
        
        hrNoPrivilege = unchecked((int)(-2147221499)),
        
        hrCommunicationError = unchecked((int)(-2147221498)),
        
        hrConnectionUnavailable = unchecked((int)(-2147221497)),
        
        hrCameraNotControllable = unchecked((int)(-2147221496)),
        
        hrStreamLimitReached = unchecked((int)(-2147221495)),
        
        hrSearchTypeNotSupported = unchecked((int)(-2147221494)),
        
        /// <summary>
        /// -2147221247 is 0x80040101, which starts a new block one 0x100 step above the connection
        /// codes. The blocks that follow continue at 0x80040201, 0x80040301 and 0x80040401.
        /// </summary>
        hrNoTrackAtTimerange = unchecked((int)(-2147221247)),
        
        /// <summary>
        /// Two consecutive codes, 0x80040201 and 0x80040202.
        /// </summary>
        hrAuthenticationNotSupported = unchecked((int)(-2147220991)),
        
        hrAuthenticationFailed = unchecked((int)(-2147220990)),
        
        /// <summary>
        /// Three consecutive codes from 0x80040301.
        /// </summary>
        hrFileOpenFailed = unchecked((int)(-2147220735)),
        
        hrUnexpectedEndOfFile = unchecked((int)(-2147220734)),
        
        hrDataCorrupted = unchecked((int)(-2147220733)),
        
        /// <summary>
        /// Three consecutive codes from 0x80040401, the highest block in this enum.
        /// </summary>
        hrEraseFailed = unchecked((int)(-2147220479)),
        
        hrProtectFailed = unchecked((int)(-2147220478)),
        
        hrRestrictFailed = unchecked((int)(-2147220477)),
    }
    
    /// <summary>
    /// Zero, the default of an unassigned field of this type, is the veUnknown member.
    /// </summary>
    public enum ViewEnum {
        
        veUnknown = 0,
        
        veZoom = 1,
        
        veDewarping = 2,
    }
}
namespace Ixdalin.VideoSDK.Device {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Only one concrete encoding is declared, and zero stands for unknown.
    /// </summary>
    public enum CertificateEncodingEnum {
        
        ceeUnknown = 0,
        
        ceeX509_ASN = 1,
    }
    
    /// <summary>
    /// Enumerable collection class: foreach over it calls GetEnumerator, which is served by the
    /// native object's standard enumerator.
    /// </summary>
    [ComImport()]
    [Guid("909DFCC6-96DA-4F5B-BC02-8BC4E58B74EB")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class CertificatesClass : Ixdalin.VideoSDK.GCALib.ICertificates, Certificates, System.Collections.IEnumerable {
        
        /// <summary>
        /// DispId -4 is the standard COM DISPID_NEWENUM. The custom marshaler turns the native
        /// IEnumVARIANT into a managed IEnumerator. FRestricted hides the member from scripting
        /// clients but not from managed callers.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// The values run from 0 to 8 with no gaps. creConnected is zero, so an uninitialized field of
    /// this type reads as connected.
    /// </summary>
    public enum ConnectResultEnum {
        
        creConnected = 0,
        
        creTimedOut = 1,
        
        creIncompatibleDevice = 2,
        
        creConnectionUnavailable = 3,
        
        creInvalidCredentials = 4,
        
        creConnectionFailure = 5,
        
        creConnectionTerminated = 6,
        
        creInitialized = 7,
        
        creConnectionLost = 8,
    }
    
    /// <summary>
    /// The ComSourceInterfaces string lists event source interfaces separated by null characters
    /// and ends with a double null. Subscribing to an event on this class makes the runtime advise
    /// the native connection point for that interface.
    /// </summary>
    [ComImport()]
    [Guid("D12FF18F-AFC2-4E6E-9FEB-8FC4B57FFC93")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("Ixdalin.VideoSDK.GCALib._IDeviceConnectorEvents\0\0")]
    public class DeviceConnectorClass : Ixdalin.VideoSDK.GCALib.IDeviceConnector, DeviceConnector, Ixdalin.VideoSDK.GCALib._IDeviceConnectorEvents_Event {
        
        /// <summary>
        /// Synchronous connect. URL and ProgID both marshal as BSTR, and the result comes back as a
        /// DeviceProxy interface on which GetInterface and Disconnect are available.
        /// </summary>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern DeviceProxy Connect([In()] [MarshalAs(UnmanagedType.BStr)] string URL, [In()] [MarshalAs(UnmanagedType.BStr)] string ProgID);
        
        /// <summary>
        /// Takes the same arguments as Connect but returns nothing. The ConnectResult event on this
        /// class is the shown route by which a caller can receive an outcome.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectAsync([In()] [MarshalAs(UnmanagedType.BStr)] string URL, [In()] [MarshalAs(UnmanagedType.BStr)] string ProgID);
        
        /// <summary>
        /// Takes only the URL, so a pending asynchronous connect is identified by the URL string
        /// passed to ConnectAsync.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CancelConnect([In()] [MarshalAs(UnmanagedType.BStr)] string URL);

        /// <summary>
        /// The getter and setter share DispId 4, as COM propget and propput do. The value is a
        /// plain int whose unit is not stated here.
        /// </summary>
        [DispId(4)]
        public virtual extern int DefaultTimeout {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Adding the first handler advises the native connection point, so attach it before
        /// calling ConnectAsync if every result must be seen.
        /// </summary>
        public virtual extern event Ixdalin.VideoSDK.GCALib._IDeviceConnectorEvents_ConnectResultEventHandler ConnectResult;
    }
    
    /// <summary>
    /// Implements the newer IDeviceFinder2 interface and raises DeviceDetected through the
    /// _IDeviceFinderEvents connection point.
    /// </summary>
    [ComImport()]
    [Guid("E4875319-E8A1-4DF8-87C8-E59D79EB7345")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("Ixdalin.VideoSDK.GCALib._IDeviceFinderEvents\0\0")]
    public class DeviceFinderClass : Ixdalin.VideoSDK.GCALib.IDeviceFinder2, DeviceFinder, Ixdalin.VideoSDK.GCALib._IDeviceFinderEvents_Event {
        
        /// <summary>
        /// Timeout is optional in C#: calling StartDetect() with no argument passes 0.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartDetect([In()] int Timeout = 0);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StopDetect();
        
        /// <summary>
        /// The ProgID filter is built up one call at a time, and ClearProgIDFilter removes it. The
        /// DispIds jump from 2 to 7, so members are matched by their explicit ids, not by their
        /// position.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddProgIDFilter([In()] [MarshalAs(UnmanagedType.BStr)] string ProgID);
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearProgIDFilter();

        /// <summary>
        /// Read-only: only a getter is declared, so the detection state can be observed here but is
        /// changed only through StartDetect and StopDetect.
        /// </summary>
        [DispId(9)]
        public virtual extern bool IsDetecting {
            [DispId(9)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Handlers attached here run when the native finder fires its detection callback.
        /// </summary>
        public virtual extern event Ixdalin.VideoSDK.GCALib._IDeviceFinderEvents_DeviceDetectedEventHandler DeviceDetected;
    }
    
    /// <summary>
    /// Same enumeration pattern as CertificatesClass, yielding the items of a DeviceInfos
    /// collection.
    /// </summary>
    [ComImport()]
    [Guid("8486DD3A-153B-4033-B4E7-C112A2CA1F52")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DeviceInfosClass : Ixdalin.VideoSDK.GCALib.IDeviceInfos, DeviceInfos, System.Collections.IEnumerable {
        
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// Unlike the other classes, its TypeLibType flags are not set to FCanCreate. Within this
    /// document, a DeviceProxy is obtained as the return value of DeviceConnectorClass.Connect.
    /// </summary>
    [ComImport()]
    [Guid("4C58215A-4DC3-4995-A3A6-1AEF03DF4AB3")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("Ixdalin.VideoSDK.GCALib._IDeviceProxyEvents\0\0")]
    public class DeviceProxyClass : Ixdalin.VideoSDK.GCALib.IDeviceProxy, DeviceProxy, Ixdalin.VideoSDK.GCALib._IDeviceProxyEvents_Event {
        
        /// <summary>
        /// Returns the interface named by a UUID string as a raw IUnknown-marshaled object, which
        /// the caller casts to one of the ComImport interfaces such as IAlarmInput. A failed cast
        /// surfaces as an InvalidCastException.
        /// </summary>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object GetInterface([In()] [MarshalAs(UnmanagedType.BStr)] string UUID);
        
        /// <summary>
        /// Ends the session represented by this proxy. The ConnectionStateChanged event is the
        /// shown way to observe state changes.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Disconnect();
        
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AcknowledgeAlarm();

        /// <summary>
        /// Wired like the other events: the first subscription advises the native
        /// _IDeviceProxyEvents connection point.
        /// </summary>
        public virtual extern event Ixdalin.VideoSDK.GCALib._IDeviceProxyEvents_ConnectionStateChangedEventHandler ConnectionStateChanged;
    }
    
    /// <summary>
    /// This is not a [Flags] enum, though dseTransmitterReceiver (3) equals dseTransmitter |
    /// dseReceiver (1 | 2) numerically, and dseTranscoder (4) is a separate bit.
    /// </summary>
    public enum DeviceSubtypeEnum {
        
        dseNone = 0,
        
        dseTransmitter = 1,
        
        dseReceiver = 2,
        
        dseTransmitterReceiver = 3,
        
        dseTranscoder = 4,
    }
    
    /// <summary>
    /// Values are sparse, and several names share one value. For example 66 has three names, and
    /// 19, 53, 54, 55, 56, 65, 145, 148 and 150 each have two. Converting such a value back to a
    /// name returns only one of its names, and a switch cannot list two aliases as separate cases.
    /// An int with no member, such as 4, still casts without error, but Enum.IsDefined returns
    /// false for it.
    /// </summary>
    public enum DeviceTypeEnum {
        
        dteUnknown = 0,
        
        dteVIPX1 = 1,
        
        dteVIPX2 = 2,
        
        dteVIPXD = 3,
        
        dteVideoJetX10 = 5,
        
        dteVideoJetX20 = 6,
        
        dteVideoJetX40 = 7,
        
        dteVideoJetX40SN = 8,
        
        dteVideoJetX10SN = 9,
        
        dteVideoJetX20SN = 10,
        
        dteDinionIP = 13,
        
        dteG4AutoDomeIP = 14,
        
        dteVIP1600 = 15,

        dteVIPX2E = 16,

        dteFlexiDomeIP = 17,

        dteVIP1600XF = 19,

        /// <summary>
        /// Shares 19 with dteVIP1600XF above.
        /// </summary>
        dteVIP1600XFMD = 19,

        dteVIP1600XFM4 = 21,

        dteAutoDomeEasy = 22,

        dteVideoJetX20VCA = 23,

        dteExtremeSeriesIP = 25,

        dteNBC225P = 26,

        dteVIPX1600M2 = 27,

        dteVideoJetX20SNVCA = 28,

        dteVIPX1XF = 30,

        dteNBC225W = 31,

        dteNBC255P = 32,

        dteNBC255W = 33,

        dteAutoDomeEasy2IVA = 35,

        dteAutoDomeEasy2 = 36,

        dteVIPX1XFE = 37,

        dteVJTX20XFE = 38,

        dteVJTX40XFE = 39,

        dteVIPX1XFW = 40,

        dteVG5AutoDome700QT = 41,

        dteNDx4xxP = 42,

        dteNDx4xxPIVA = 43,

        dteNBx4xxP = 44,

        dteNBx4xxPIVA = 45,

        dteVG4AutoDome = 46,

        dteNDC225P = 47,

        dteNDC255P = 48,

        dteVOT320V = 50,

        dteNDC274Px = 53,

        /// <summary>
        /// Shares 53 with dteNDC274Px. The next three pairs, 54, 55 and 56, alias in the same way.
        /// </summary>
        dteNBx4xxPSD = 53,

        dteNDC284PT = 54,

        dteNBx4xxPSDIVA = 54,

        dteNTC265PI = 55,

        dteNDx4xxPSD = 55,

        dteNDN265PIO = 56,

        dteNDx4xxPSDIVA = 56,

        dteNBN921P = 57,

        dteNDN822x = 58,

        dteNDN921P = 59,

        dteNBC265W = 60,

        dteNDC265P = 61,

        dteNBC265P = 62,

        dteNDC225PI = 63,

        dteNTC255PI = 64,

        dteAutoDomeEasy2HDIVA = 65,

        /// <summary>
        /// Shares 65 with the previous member. The following value 66 is shared by three names.
        /// </summary>
        dteAutoDomeJuniorHDIVA = 65,

        dteAutoDomeEasy2HD = 66,

        dteAutoDomeJuniorHD = 66,

        dteAutoDomeJuniorHDIVAFixed = 66,

        dteEX30IR = 67,

        dteVG5AutoDomeHD = 69,

        dteEX65 = 70,

        dteNBN832VxP = 71,

        dteNDN832V0xxP = 72,

        dteVIPXDHD = 73,

        dteVG5AutoDome800HD = 74,

        dteDinionNERL2 = 75,

        dteMICxxx = 76,

        dteVG5AutoDome836 = 77,

        dteVJTXTCXF = 78,

        dteNBN932V = 79,

        dteNDN932V = 80,

        dteVG5AutoDome7xx = 82,

        dteVideoJetDecoder7000 = 84,

        dteVIPX16XFE = 85,

        dteNBN733 = 86,

        dteNDN733V = 87,

        dteNIN832V = 88,

        dteNIN932V = 89,

        dteNIN733V = 90,

        dteNUC10002 = 91,

        dteNUC10012 = 92,

        dteNUC10022 = 93,

        dteNUC10051 = 94,

        dteNPC10002F2 = 95,

        dteNPC10012F2 = 96,

        dteNPC10012F2W = 97,

        dteNIN20022V3 = 98,

        dteNII20022V3 = 99,

        dteNDN20022V3 = 100,

        dteNDI20022V3 = 101,

        dteNTI20022V3 = 102,

        dteNIN20052V3 = 103,

        dteNDN20052V3 = 104,

        dteNAI70022AAA = 105,

        dteNCN50022F1 = 106,

        dteVJTXDXF = 108,

        dteDinion5000HD = 109,

        dteDinion4000HD = 110,

        dteVideoJetMulti7000 = 111,

        dteDinionStarlight8000 = 113,

        dteMIC7230 = 114,

        dteEX65HD = 115,

        dteDinionUltra8000 = 116,

        dteIPMicro2000L = 117,

        dteVideoJetConnect7000 = 118,

        dteDinion5000MP = 120,

        dteFlexiDomeIndoor4000HD = 121,

        dteFlexiDomeIndoor4000IR = 122,

        dteFlexiDomeOutdoor4000HD = 123,

        dteFlexiDomeOutdoor4000IR = 124,

        dteIPBullet4000HD = 125,

        dteFlexiDomeIndoor5000IR = 126,

        dteFlexiDomeOutdoor5000IR = 127,

        dteAutoDomeIP4000HD = 128,

        dteDinionIPBullet3000HD = 129,

        dteDinionIPBullet4000HD = 130,

        dteDinionIPBullet5000HD = 131,

        dteDinionIPBullet5000MP = 132,

        dteFlexiDomePanorama180Deg7000 = 133,

        dteFlexiDomePanorama360Deg7000 = 134,

        dteAutoDomeIP5000HD = 136,

        dteAutoDomeIP5000IR = 137,

        dteFlexiDomePanorama5000Indoor = 139,

        dteDinionUltra8000x = 140,

        dteFlexiDomePanorama5000Vandal = 141,

        dteFlexiDomePanorama5000MSI = 142,

        dteVideoJetDecoder8000 = 144,

        dteDinionStarlight6000 = 145,

        /// <summary>
        /// Shares 145 with dteDinionStarlight6000.
        /// </summary>
        dteDinionStarlight7000 = 145,

        dteFlexiDomeStarlight6000 = 148,

        dteFlexiDomeStarlight7000 = 148,

        dteFCS8000VFDB = 149,

        dteFlexiDome4000XX = 150,

        dteFlexiDome5000XX = 150,

        /// <summary>
        /// Values jump here from 150 to 248 and then continue with larger, widely spaced codes, up
        /// to 2304 for the last member.
        /// </summary>
        dte1200SeriesStorageSystem = 248,

        dte1400SeriesStorageSystem = 249,

        dteBSG = 251,

        dteSM = 252,

        dteMonitorWall = 254,

        dteNVR = 257,

        dteVideoJet8000 = 258,

        dteVIP10 = 259,

        dteVIP1000 = 260,

        dteVideoJet110 = 264,

        dteVideoJet1000 = 265,

        dteVideoJet100 = 266,

        dteVideoJet10 = 267,

        dteVideoJet8008 = 268,

        dteVideoJet8004 = 269,

        dteDivar2 = 528,

        dtePelvaBex8 = 768,

        dteBRS = 769,

        dteDivarIPBVMS = 784,

        dteDivarXF = 1536,

        dteDivar700 = 1537,

        dteDivar400 = 1538,

        dteDivar600 = 1539,

        dteDVR3000 = 1540,

        dteDVR5000 = 1541,

        dteDivarMR = 1792,

        dteDDH3000 = 2048,

        dteDRH5000 = 2049,

        dteDDN2000 = 2050,

        dteDDN3000 = 2051,

        dteDRN5000 = 2052,

        dteThLine = 2304,
    }
}
namespace Ixdalin.VideoSDK.GCALib {
    
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Numbering starts at 1, so default(AlarmStateEnum), which is 0, matches no named member.
    /// </summary>
    public enum AlarmStateEnum {
        
        aseNoAlarm = 1,
        
        aseAlarm = 2,
        
        aseUnacknowledgedAlarm = 3,
    }
    
    /// <summary>
    /// Zero means no action, and caeReconnect is the only other value declared.
    /// </summary>
    public enum ConfigurationActionEnum {
        
        caeNone = 0,
        
        caeReconnect = 1,
    }
    
    /// <summary>
    /// Marked dual and dispatchable, so the interface can be called through its vtable or through
    /// IDispatch. The order of members in such a ComImport interface fixes their vtable slots, so
    /// inserting or reordering members changes which native method each call reaches.
    /// </summary>
    [ComImport()]
    [Guid("23BF1E0D-B071-492D-88C7-86BD45B7C846")]
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
    public interface IAlarmInput {
        /// <summary>
        /// The bool return marshals as a COM VARIANT_BOOL by default for COM interface methods.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetState();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetState([In()] bool State);
    }
    
    /// <summary>
    /// Deriving from IEnumerable lets foreach walk the alarm inputs. The new GetEnumerator below
    /// hides the inherited one so that calls go to the COM DISPID_NEWENUM member.
    /// </summary>
    [ComImport()]
    [Guid("AAC714C6-2E20-415D-9D57-D906280E336F")]
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
    public interface IAlarmInputs : System.Collections.IEnumerable {
        
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    
    [ComImport()]
    [Guid("DDBCA71F-5995-4FFA-966A-0B5A978F7FAE")]
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
    public interface IAudioInputs : System.Collections.IEnumerable {
        
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// The stream is passed as an untyped IUnknown object, so any COM object can be handed over and
    /// its type is checked only by the native side.
    /// </summary>
    [ComImport()]
    [Guid("6E2276C0-C93C-4FB0-83B1-8F6E908AFAD1")]
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
    public interface IAudioOutput {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetStream([In()] [MarshalAs(UnmanagedType.IUnknown)] object pStream);
    }
    
    /// <summary>
    /// A separate interface from IAudioOutput, with its own GUID, that reports the output's
    /// connection state.
    /// </summary>
    [ComImport()]
    [Guid("CE39033C-F392-48B2-AC9D-A28B70D27831")]
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
    public interface IAudioOutput2 {
        
        /// <summary>
        /// Reuses ConnectResultEnum from the Device namespace, so the same value set describes both
        /// device connections and this output.
        /// </summary>
        [DispId(1)]
        Ixdalin.VideoSDK.Device.ConnectResultEnum ConnectionState {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    [ComImport()]
    [Guid("B59E8E07-9B8C-453D-AD2B-D7DA0A7C36C3")]
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
    public interface IAudioOutputs : System.Collections.IEnumerable {
        
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// Certificates are added one at a time, each paired with a start time.
    /// </summary>
    [ComImport()]
    [Guid("A12D15E6-43B5-4127-B1F8-B27451A2C023")]
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
    public interface IAuthenticationCheckConfig {
        
        /// <summary>
        /// Both arguments marshal as COM interface pointers: a Time64 from the MediaDatabase
        /// namespace and a Certificate from the Device namespace.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddCertificate([In()] [MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.MediaDatabase.Time64 pStartTime, [In()] [MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.Device.Certificate pCertificate);
    }
    
    [ComImport()]
    [Guid("4BB19EC4-6DE4-43D9-BE3C-43C5BDB0E33F")]
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
    public interface IAuxCommand {

        /// <summary>
        /// A single bool argument carries both directions, switching the command on or off. DispId
        /// 3 is the only member declared.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Activate([In()] bool OnOffFlag);
    }
    
    /// <summary>
    /// Enumerable collection of IAuxCommand items, following the same DISPID_NEWENUM pattern as
    /// IAlarmInputs.
    /// </summary>
    [ComImport()]
    [Guid("48539692-174F-4DE6-A1AC-F9FFD7DE9C3E")]
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
    public interface IAuxCommands : System.Collections.IEnumerable {
        
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// Extends ILatencyStatisticsEstimator. Because COM interfaces lay out the base interface's
    /// slots first, this member's vtable slot follows the ones the base declares.
    /// </summary>
    [ComImport()]
    [Guid("7CF6E569-67E7-414A-984C-C85E8EB81770")]
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
    public interface IBasicLatencyStatisticsEstimator : ILatencyStatisticsEstimator {
        
        /// <summary>
        /// Returns the current statistics as an ILatencyStatistics interface pointer.
        /// </summary>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        ILatencyStatistics LatencyStatistics();
    }
}
