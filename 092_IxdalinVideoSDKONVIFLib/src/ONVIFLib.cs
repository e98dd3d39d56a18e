/*
 * Declares managed bindings for a native COM component that controls cameras. Enums and
 * fixed-layout structs carry values across the boundary. Dual interfaces cover imaging (focus and
 * iris), lists of auxiliary commands, a source token, and pan-tilt-zoom control with home
 * position, geo position and absolute moves. A caller gets an imaging control through the
 * container interface, can read a capabilities struct for the supported move kinds and ranges, and
 * then issues moves in a chosen coordinate space. The native side reads these declarations as they
 * are, so GUIDs, DispIds, enum numbers, field order and packing must all stay unchanged, or calls
 * will reach the wrong member or read shifted bytes.
 */
using Ixdalin.VideoSDK.GCALib;

namespace Ixdalin.VideoSDK.ONVIFLib
{
    /// <summary>
    /// The numbers cross the boundary, not the names. UnknownSpace is 0, so a defaulted
    /// CoordinateSpace field or variable reads as unknown rather than as Degree or Generic.
    /// </summary>
    public enum CoordinateSpace
    {
        UnknownSpace = 0,
        Degree = 1,
        Generic = 2,
    }

    /// <summary>
    /// No member has the value 0, so default(DeviceProfile) is a number with no name; code that
    /// switches on it needs a default branch.
    /// </summary>
    public enum DeviceProfile
    {
        ProfileT = 1,
        ProfileS = 2,
    }
    public enum EFlipMode
    {
        EFlipModeOff = 0,
        EFlipModeOn = 1,
        EFlipModeExtended = 2,
        
        /// <summary>
        /// The value 255 is separate from the sequential values, so code that compares ranges (for
        /// example value &lt;= EFlipModeExtended) must test for it explicitly.
        /// </summary>
        EFlipModeUnknown = 255,
    }

    /// <summary>
    /// With Pack = 8, each double aligns to 8 bytes. Longitude sits at 0, LongitudeSpecified at 8,
    /// Latitude at 16, LatitudeSpecified at 24, Elevation at 28 and ElevationSpecified at 32, which
    /// gives 33 bytes, rounded up to a size of 40.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
    public struct GeoLocation
    {
        public double Longitude;
        /// <summary>
        /// The Specified fields are single bytes. Declaring them as bool would make the marshaler
        /// use a 4-byte BOOL and move every later offset.
        /// </summary>
        public sbyte LongitudeSpecified;
        public double Latitude;
        public sbyte LatitudeSpecified;
        public float Elevation;
        public sbyte ElevationSpecified;
    }

    /// <summary>
    /// The GUID is the interface identity that the runtime passes to QueryInterface when a COM
    /// object is cast to this type. FDual with FDispatchable means the object can be called either
    /// through its vtable or through IDispatch by DispId.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("71B247E3-6E00-47BF-AD39-1B86B0E88958")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IImagingControl
    {
        /// <summary>
        /// DispIds are scoped to each interface, which is why several interfaces here reuse 1 and 2
        /// for different members. Changing one breaks late-bound callers.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        int ErrorCode
        {
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(2)]
        string ErrorMessage
        {
            [System.Runtime.InteropServices.DispId(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// There is no PreserveSig, so a failing HRESULT from the native call surfaces as a
        /// COMException rather than a return value. The same holds for every method in these
        /// interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MoveFocus([System.Runtime.InteropServices.In] float speed);

        [System.Runtime.InteropServices.DispId(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void StopFocus();

        [System.Runtime.InteropServices.DispId(5)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        ImagingCapabilities GetCapabilities();

        [System.Runtime.InteropServices.DispId(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MoveIris([System.Runtime.InteropServices.In] float speed);

        [System.Runtime.InteropServices.DispId(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void StopIris();
    }

    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("302D5773-61B9-45E7-B811-B08AA3498A7B")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IImagingControlContainer
    {
        /// <summary>
        /// Callers reach IImagingControl only through this getter, which is marshaled as a COM
        /// interface pointer and wrapped in a runtime callable wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        IImagingControl ImagingControl
        {
            [System.Runtime.InteropServices.DispId(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("388E6E0B-C54B-457D-BDD9-1FFE9664215F")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IOnvifAuxProxy
    {
        /// <summary>
        /// The token goes out as a BSTR. The reply is a SAFEARRAY of BSTR, which the marshaler
        /// converts into a managed string[].
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_BSTR)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string[] GetAuxCommandsByPT([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string profileToken);

        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_BSTR)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string[] GetAuxCommandsByVST([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string videoSourceToken);
    }

    /// <summary>
    /// The base interface comes from the GCALib namespace imported above.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("5E8E8606-173F-4EED-8FDD-47BC7CBA5279")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IOnvifPtzControl : IHomePosition
    {
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GotoHomePosition();

        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetHomePosition();

        /// <summary>
        /// DispIds run from 1 to 17 in declaration order. Dual interfaces also bind by vtable slot,
        /// so inserting or reordering members here shifts every later slot.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        bool IsPtz
        {
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(4)]
        int ErrorCode
        {
            [System.Runtime.InteropServices.DispId(4)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(5)]
        string ErrorMessage
        {
            [System.Runtime.InteropServices.DispId(5)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The getter and setter share DispId 6. SetAbsolutePositionSpace (DispId 17) takes the
        /// same enum by reference and returns an int.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        CoordinateSpace AbsolutePositionSpace
        {
            [System.Runtime.InteropServices.DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [param: System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// GeoLocation is returned by value, and its 40-byte layout has to match exactly.
        /// SetGeoPosition sends it by reference, so the native side receives a pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        GeoLocation GetGeoPosition();

        [System.Runtime.InteropServices.DispId(8)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetGeoPosition([System.Runtime.InteropServices.In] ref GeoLocation pGeoLocation);

        [System.Runtime.InteropServices.DispId(9)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        PtzCapabilities GetPtzCapabilities();

        [System.Runtime.InteropServices.DispId(10)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void StopPtz();

        /// <summary>
        /// The coordinate space is passed by reference. The PtzStatus that comes back holds pan,
        /// tilt and zoom plus a separate move status for pan-tilt and for zoom.
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        PtzStatus GetStatusAbsolute([System.Runtime.InteropServices.In] ref CoordinateSpace pCoordinateSpace);

        /// <summary>
        /// This call moves pan-tilt and zoom together. PanTiltToAbsolute and ZoomToAbsolute take
        /// the same space argument but move only one group.
        /// </summary>
        [System.Runtime.InteropServices.DispId(12)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MoveToAbsolute([System.Runtime.InteropServices.In] ref CoordinateSpace pCoordinateSpace, [System.Runtime.InteropServices.In] ref PtzPositionPT pPanTiltLocation, [System.Runtime.InteropServices.In] ref PtzPositionZ pZoomLocation);

        [System.Runtime.InteropServices.DispId(13)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PanTiltToAbsolute([System.Runtime.InteropServices.In] ref CoordinateSpace pCoordinateSpace, [System.Runtime.InteropServices.In] ref PtzPositionPT pPanTiltLocation);

        [System.Runtime.InteropServices.DispId(14)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ZoomToAbsolute([System.Runtime.InteropServices.In] ref CoordinateSpace pCoordinateSpace, [System.Runtime.InteropServices.In] ref PtzPositionZ pZoomLocation);

        /// <summary>
        /// The property shares its name with the RotateMode enum, which C# allows. Inside this
        /// interface the name can refer to either the type or the member.
        /// </summary>
        [System.Runtime.InteropServices.DispId(15)]
        RotateMode RotateMode
        {
            [System.Runtime.InteropServices.DispId(15)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(16)]
        int RotateDegree
        {
            [System.Runtime.InteropServices.DispId(16)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(17)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int SetAbsolutePositionSpace([System.Runtime.InteropServices.In] ref CoordinateSpace pCoordinateSpace);
    }

    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("12C36681-9311-4154-B17F-B43014046A2F")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IOnvifSource
    {
        [System.Runtime.InteropServices.DispId(1)]
        string Token
        {
            [System.Runtime.InteropServices.DispId(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    public struct ImagingCapabilities
    {
        /// <summary>
        /// The field type name is used as declared. Each instance is 12 bytes: a 1-byte supported
        /// flag, 3 bytes of padding, then MinSpeed at 4 and MaxSpeed at 8.
        /// </summary>
        public __MIDL___MIDL_itf_ONVIF_0000_0000_0001 Lens;
        public __MIDL___MIDL_itf_ONVIF_0000_0000_0001 Iris;
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_ONVIF_0000_0000_0001
    {
        public sbyte supported;
        public float MinSpeed;
        public float MaxSpeed;
    }

    /// <summary>
    /// With Pack = 4, the seven flags fill offsets 0 to 6, padding runs to 8, and the Generic
    /// ranges occupy 8 to 32. DegreeSpaceSpecified sits at 32, the Degree ranges at 36 to 60, and
    /// DefaultSpeedSpecified at 60. The speeds sit at 64, 68 and 72, then EFlipMode at 76 and
    /// ReverseMode at 80, for a size of 84.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    public struct PtzCapabilities
    {
        public sbyte ContinuousPT;
        public sbyte ContinuousZ;
        public sbyte AbsolutPT;
        public sbyte AbsolutZ;
        public sbyte RelativePT;
        public sbyte ReleativeZ;
        /// <summary>
        /// Each Specified byte comes right before the group of fields whose names share its prefix.
        /// Moving a flag away from its group changes the padding around it.
        /// </summary>
        public sbyte GenericSpaceSpecified;
        public PtzPositionPT GenericPositionMin;
        public PtzPositionPT GenericPositionMax;
        public PtzPositionZ GenericZoomMin;
        public PtzPositionZ GenericZoomMax;
        public sbyte DegreeSpaceSpecified;
        public PtzPositionPT DegreePositionMin;
        public PtzPositionPT DegreePositionMax;
        public PtzPositionZ DegreeZoomMin;
        public PtzPositionZ DegreeZoomMax;
        public sbyte DefaultSpeedSpecified;
        public float PanDefaultSpeed;
        public float TiltDefaultSpeed;
        public float ZoomDefaultSpeed;
        /// <summary>
        /// Enum fields marshal as 4-byte integers, so a value of 255 fits without truncation.
        /// </summary>
        public EFlipMode EFlipMode;
        public ReverseMode ReverseMode;
    }

    /// <summary>
    /// Used twice in PtzStatus, once for pan-tilt and once for zoom. A value of 0 means the status
    /// was not known.
    /// </summary>
    public enum PtzMoveStatus
    {
        UnknownStatus = 0,
        Idle = 1,
        Moving = 2,
    }

    /// <summary>
    /// Two floats with no padding, 8 bytes in total. This struct is both a capability bound and a
    /// move target.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    public struct PtzPositionPT
    {
        public float Pan;
        public float Tilt;
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    public struct PtzPositionZ
    {
        public float Zoom;
    }

    /// <summary>
    /// Five 4-byte fields, 20 bytes in total. Pan, Tilt and Zoom are reported in whichever
    /// coordinate space was passed to GetStatusAbsolute.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    public struct PtzStatus
    {
        public float Pan;
        public float Tilt;
        public float Zoom;
        public PtzMoveStatus PantiltStatus;
        public PtzMoveStatus ZoomStatus;
    }

    /// <summary>
    /// 255 sits apart from 0 to 3 in the same way as the other Unknown members, so range checks
    /// must exclude it explicitly.
    /// </summary>
    public enum ReverseMode
    {
        ReverseModeOff = 0,
        ReverseModeOn = 1,
        ReverseModeAuto = 2,
        ReverseModeExtended = 3,

        ReverseModeUnknown = 255,
    }

    /// <summary>
    /// Read through the RotateMode property of the pan-tilt-zoom interface. The property arrives as
    /// a 4-byte integer, so values with no name can appear.
    /// </summary>
    public enum RotateMode
    {
        RotateModeOff = 0,
        RotateModeOn = 1,
        RotateModeAuto = 2,
        
        RotateModeUnknown = 255,
    }
}
