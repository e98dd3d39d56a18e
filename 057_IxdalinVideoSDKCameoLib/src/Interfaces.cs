/*
 * Lets managed code create and drive a native COM overlay object. Creating CameoOverlayClass with
 * new makes the runtime instantiate the coclass whose GUID is on the class, and each extern method
 * is dispatched through the ICameoOverlay vtable rather than run as managed code. The interface's
 * method order must match the native vtable, since calls are bound by slot position, not by name.
 */
namespace Ixdalin.VideoSDK.CameoLib {
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.GuidAttribute("AAB39064-CB8E-45D3-A5AB-F8C54A5E91E1")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class CameoOverlayClass : ICameoOverlay, CameoOverlay {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetSize(out int pWidth, out int pHeigth);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetVcaDisplayMode([System.Runtime.InteropServices.InAttribute()] bool vbVcaEnabled);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetOverlay([System.Runtime.InteropServices.InAttribute()] ref byte pBitmap, [System.Runtime.InteropServices.InAttribute()] ref byte pRegion, bool vbSignalOutput);
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0EFCD6A5-535D-4348-ACF1-27346DD30000")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICameoOverlay {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetSize(out int pWidth, out int pHeigth);
        
        /// <summary>
        /// Without explicit marshalling, a bool on a COM interface crosses as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetVcaDisplayMode([System.Runtime.InteropServices.InAttribute()] bool vbVcaEnabled);
        
        /// <summary>
        /// Each ref byte passes only the address of one byte, normally the first element of a
        /// caller's buffer; no length crosses the call, so the buffer must hold everything the
        /// native side reads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetOverlay([System.Runtime.InteropServices.InAttribute()] ref byte pBitmap, [System.Runtime.InteropServices.InAttribute()] ref byte pRegion, bool vbSignalOutput);
    }
}
