/*
 * Extends the camera-control interface with capability queries, parameter and auxiliary-command
 * objects, a model-name collection and SendCommand. The vtable of a ComImport interface holds only
 * the members it declares itself. For that reason every ICameraController member is declared again
 * with new, in the same order and with the same DispIds, around the added ones. The added members
 * fill the DispId gaps 6 to 8 and 10 to 14 left by the base and continue with 17.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    using Ixdalin.VideoSDK.Live;
    
    
    /// <summary>
    /// This GUID differs from the one on ICameraController and is queried separately, so on an
    /// object that supports only the base interface this cast fails while the cast to the base
    /// still succeeds.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("2903680B-4B1D-4DF1-A911-59E5677C5057")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface ICameraController2 : ICameraController
    {
        
        /// <summary>
        /// The member is redeclared with new rather than inherited because the base member would
        /// get no slot in this interface's vtable. Dropping these declarations would shift
        /// AuxCommands and every later member onto the wrong native functions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        new void Iris(
                    [System.Runtime.InteropServices.InAttribute()] int Speed);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        new void Focus(
                    [System.Runtime.InteropServices.InAttribute()] int Speed);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        new void PTZ(
                    [System.Runtime.InteropServices.InAttribute()] int PanSpeed, 
                    [System.Runtime.InteropServices.InAttribute()] int TiltSpeed, 
                    [System.Runtime.InteropServices.InAttribute()] int ZoomSpeed, 
                    [System.Runtime.InteropServices.InAttribute()] PTZModeEnum Mode);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        new void GotoPreset(
                    [System.Runtime.InteropServices.InAttribute()] int Preset);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        new void SetPreset(
                    [System.Runtime.InteropServices.InAttribute()] int Preset);
        
        /// <summary>
        /// The added getters sit between the redeclared base members so that declaration order
        /// follows DispIds 1 through 17 and sets the vtable slots. Placing one elsewhere would send
        /// early-bound calls to the wrong method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        AuxCommands AuxCommands {
            // The return attribute sits on the getter because a COM property is an accessor method
            // with its own slot. The pointer that comes back is wrapped by the runtime.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            get;
        }
        
        /// <summary>
        /// Only a getter is declared, so assigning to Parameters from managed code does not
        /// compile; only the returned NameValuePairs object can be acted on.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        NameValuePairs Parameters {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            get;
        }
        
        /// <summary>
        /// The collection arrives as an interface pointer, and each read calls the native getter
        /// again instead of using a managed cache.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        IGCACollection ModelNames {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            get;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        new void SetController(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ModelName, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string XmlConfig, 
                    [System.Runtime.InteropServices.InAttribute()] int ComPortNumber);

        /// <summary>
        /// The native object reports this flag, and no member here consults it before PTZ, Iris or
        /// Focus are sent.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        bool IsControllable {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            get;
        }
        
        /// <summary>
        /// The four speed limits are plain int getters at DispIds 11 to 14; nothing in these
        /// declarations clamps the PanSpeed or TiltSpeed passed to PTZ against them.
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
        /// SendData and SendData2 keep DispIds 15 and 16 from the base; SendData2 passes the
        /// SAFEARRAY by reference instead of by value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        new void SendData(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_UI1)] byte[] Data, 
                    [System.Runtime.InteropServices.InAttribute()] int DataLength);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        new void SendData2(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_UI1)] ref byte[] pData, 
                    [System.Runtime.InteropServices.InAttribute()] int DataLength);
        
        /// <summary>
        /// This method is new at DispId 17. Command is a raw int and FunctionCode an enum, both
        /// passed by value with no checking on the managed side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        void SendCommand(
                    [System.Runtime.InteropServices.InAttribute()] int Command, 
                    [System.Runtime.InteropServices.InAttribute()] CommandFunctionCodeEnum FunctionCode);
    }
}
