/*
 * Third revision of the camera-control interface; it adds one getter, NativeCameraController at
 * DispId 18, which returns a CameraController object. As in ICameraController2, every inherited
 * member is declared again with new, in DispId order 1 to 17, because a ComImport interface's
 * vtable contains only what it declares. The new getter comes last, so it takes the final slot.
 * Casting to this interface fails on native objects that do not answer to its GUID, even when they
 * support ICameraController2.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    using Ixdalin.VideoSDK.Live;
    
    
    /// <summary>
    /// This GUID differs from both ancestors and must equal the native interface ID; otherwise the
    /// QueryInterface behind the cast finds no interface and the runtime throws
    /// InvalidCastException.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("271DBB4E-F1CA-4FD4-A17C-BBD96FC608AC")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface ICameraController3 : ICameraController2
    {
        
        /// <summary>
        /// These redeclarations repeat the base signatures exactly. Changing a parameter type here
        /// but not in the native interface changes how arguments are marshaled, and the native side
        /// would read them in a different layout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        new void Iris(
                    [System.Runtime.InteropServices.InAttribute()] int Speed);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        new void Focus(
                    [System.Runtime.InteropServices.InAttribute()] int Speed);
        
        /// <summary>
        /// Speeds are signed ints, so negative values pass through marshaling unchanged; the native
        /// implementation decides what they mean.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        new void PTZ(
                    [System.Runtime.InteropServices.InAttribute()] int PanSpeed, 
                    [System.Runtime.InteropServices.InAttribute()] int TiltSpeed, 
                    [System.Runtime.InteropServices.InAttribute()] int ZoomSpeed, 
                    [System.Runtime.InteropServices.InAttribute()] PTZModeEnum Mode);
        
        /// <summary>
        /// GotoPreset and SetPreset take the same int preset number, and no range is enforced here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        new void GotoPreset(
                    [System.Runtime.InteropServices.InAttribute()] int Preset);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        new void SetPreset(
                    [System.Runtime.InteropServices.InAttribute()] int Preset);
        
        /// <summary>
        /// The three object-valued getters return interface pointers that the runtime wraps;
        /// UnmanagedType.Interface is placed on each getter's return value rather than on the
        /// property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        AuxCommands AuxCommands {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        NameValuePairs Parameters {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        IGCACollection ModelNames {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            get;
        }
        
        /// <summary>
        /// SetController is placed after ModelNames so that declaration order stays in DispId
        /// order. Moving it would swap its vtable slot with a neighbour's, and calls would reach
        /// the wrong native method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        new void SetController(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ModelName, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string XmlConfig, 
                    [System.Runtime.InteropServices.InAttribute()] int ComPortNumber);
        
        /// <summary>
        /// Without MarshalAs, a bool on a COM interface marshals as VARIANT_BOOL, so the native
        /// getter reports through that type.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        bool IsControllable {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            get;
        }
        
        /// <summary>
        /// Pan and tilt each have a maximum and a minimum getter at DispIds 11 to 14. They are
        /// read-only, and no code here applies them to PTZ arguments.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        int MaxAbsolutePanSpeed {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(11)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int MinAbsolutePanSpeed {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        int MaxAbsoluteTiltSpeed {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        int MinAbsoluteTiltSpeed {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(14)]
            get;
        }
        
        /// <summary>
        /// The byte array marshals as a SAFEARRAY of VT_UI1 elements, and DataLength travels as a
        /// separate int that is not computed from the array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        new void SendData(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_UI1)] byte[] Data, 
                    [System.Runtime.InteropServices.InAttribute()] int DataLength);
        
        /// <summary>
        /// The ref makes the argument a pointer to the SAFEARRAY pointer, unlike SendData, which
        /// passes the SAFEARRAY itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        new void SendData2(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_UI1)] ref byte[] pData, 
                    [System.Runtime.InteropServices.InAttribute()] int DataLength);
        
        /// <summary>
        /// SendCommand is redeclared from ICameraController2 at DispId 17 so that the slot after
        /// SendData2 stays SendCommand.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        new void SendCommand(
                    [System.Runtime.InteropServices.InAttribute()] int Command, 
                    [System.Runtime.InteropServices.InAttribute()] CommandFunctionCodeEnum FunctionCode);

        /// <summary>
        /// This getter is added in this interface at DispId 18 and declared last, so it occupies
        /// the slot after SendCommand. Any member added to this interface must follow it to keep
        /// existing slots unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        CameraController NativeCameraController {
            // Only a getter is declared, so the returned CameraController cannot be replaced from
            // managed code.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            [System.Runtime.InteropServices.DispIdAttribute(18)]
            get;
        }
    }
}
