/*
 * Declares the managed view of a native camera-control interface. Each call goes straight to the
 * native object, either through its vtable in declaration order or through IDispatch by the DispId
 * on each member. Callers get it by casting a runtime callable wrapper, which makes the runtime
 * ask the native object for the GUID below. Iris, focus and pan/tilt/zoom take integer speeds,
 * presets are addressed by integer number, and raw bytes are written with SendData or SendData2.
 * DispIds 6 to 8 and 10 to 14 are not used here; ICameraController2 gives them to its added
 * members.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    using Ixdalin.VideoSDK.Live;
    
    
    /// <summary>
    /// The GUID must equal the interface ID of the native interface; if the native object does not
    /// answer to it, casting to this interface throws InvalidCastException.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("C8E21C13-4ACB-4B45-A049-A7C748FF4478")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface ICameraController
    {
        
        /// <summary>
        /// InternalCall together with ComImport leaves the body to the runtime's COM stub. The
        /// order of members here fixes their vtable slots, so moving or inserting a member sends
        /// every later call to the wrong native function.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Iris(
                    [System.Runtime.InteropServices.InAttribute()] int Speed);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void Focus(
                    [System.Runtime.InteropServices.InAttribute()] int Speed);
        
        /// <summary>
        /// All three speeds and the mode travel in one call, and nothing here checks their ranges,
        /// so any int reaches the native controller unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void PTZ(
                    [System.Runtime.InteropServices.InAttribute()] int PanSpeed, 
                    [System.Runtime.InteropServices.InAttribute()] int TiltSpeed, 
                    [System.Runtime.InteropServices.InAttribute()] int ZoomSpeed, 
                    [System.Runtime.InteropServices.InAttribute()] PTZModeEnum Mode);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void GotoPreset(
                    [System.Runtime.InteropServices.InAttribute()] int Preset);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void SetPreset(
                    [System.Runtime.InteropServices.InAttribute()] int Preset);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void SetController(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ModelName, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string XmlConfig, 
                    [System.Runtime.InteropServices.InAttribute()] int ComPortNumber);
        
        /// <summary>
        /// The array marshals as a SAFEARRAY of unsigned bytes, while DataLength is passed as a
        /// separate int and is not derived from the array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        void SendData(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_UI1)] byte[] Data, 
                    [System.Runtime.InteropServices.InAttribute()] int DataLength);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        void SendData2(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_UI1)] ref byte[] pData, 
                    [System.Runtime.InteropServices.InAttribute()] int DataLength);
    }
}
