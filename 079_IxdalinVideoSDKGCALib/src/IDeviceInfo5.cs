/*
 * Reports an integer variant identifier for a device through one read-only getter.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("7CE7F947-DE1C-4EF0-9C75-2F419C9C0E5C")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDeviceInfo5
    {

        /// <summary>
        /// The value is returned as a plain 32-bit int with no marshaling conversion; the native
        /// side defines what each value means.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int VariantID {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
    }
}
